/*
 * Looks up configured certificate entries in X509 certificate stores and returns a summary of each
 * installed one: friendly name, subject, expiry and issuer. GetCertificates and GetCertificate
 * both pass the store search to LookupCertificate, which picks how to match from the entry's Name.
 * Failures do not throw from these two methods; they return null and write a message to the shared
 * Error property.
 */
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using Microsoft.Extensions.Options;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.CertificateAdapter;
public class CertificateAdapter : ICertificateAdapter
{
    private readonly CertificateSettings certificateSettings;

    public CertificateAdapter(IOptions<CertificateSettings> certificateSettings)
    {
        // The settings value is read once here, so later changes to the options are not seen by
        // this instance.
        this.certificateSettings = certificateSettings.Value;
    }

    /// <summary>
    /// Only failure paths set this, and a later success does not clear it, so read it only after a
    /// null result.
    /// </summary>
    public string? Error { get; set; }

    public List<CertificateInformation>? GetCertificates()
    {
        try
        {
            var certificateInformationList = new List<CertificateInformation>();
            // Entries are sorted by Name so the output order is stable. An entry whose certificate
            // is not found is skipped silently, but any exception drops the whole list.
            foreach (var certificateMetaData in certificateSettings.Certificates.Values.OrderBy((f) => { return f.Name; }))
            {
                var certificateInformation = LookupCertificate(certificateMetaData);
                if (certificateInformation != null) certificateInformationList.Add(certificateInformation);
            }            
            return certificateInformationList;
        }
        catch (Exception ex)
        {
            Error = "Exception getting certificates. " + ex.Message;
            return null;
        }
    }

    /// <summary>
    /// Lookup a cert (by name)
    /// </summary>
    /// <param name="name">CertificateName</param>
    /// <returns>CertificateInformation on success, null in failure case (Error field will be populated)</returns>
    public CertificateInformation? GetCertificate(string name)
    {
        try
        {            
            // SingleOrDefault throws if two configured entries share this name; the catch below
            // turns that into a null result with the exception message.
            var certificateMetaData = certificateSettings.Certificates.Values.SingleOrDefault(x => x.Name == name);
            if (certificateMetaData == null)
            {
                Error = "Certificate " + name + " is not defined in the configurable list of certificates";
                return null;
            }
            var certificateInformation = LookupCertificate(certificateMetaData);
            if (certificateInformation == null)
            {
                Error = "Certificate " + name + " is defined but not installed on the local system";
                return null;
            }
            return certificateInformation;

        }
        catch (Exception ex)
        {
            Error = "Exception getting certificates. " + ex.Message;
            return null;
        }
    }

    public CertificateInformation? LookupCertificate(Certificate certificateMetaData)
    {
        CertificateInformation? certificateInformation = null;

        using (var store = new X509Store(certificateMetaData.StoreName, certificateMetaData.StoreLocation))
        {
            store.Open(OpenFlags.ReadOnly);
           
            X509Certificate2? certificate = null;
            // For a CosMx entry the certificate Subject must equal Match exactly, and for a CGS
            // entry the FriendlyName must. An entry with any other name leaves certificate null,
            // so it counts as not installed.
            if (certificateMetaData.Name == CertificateType.CosMx.ToString())
            {
                // SingleOrDefault throws if more than one installed certificate matches. This
                // method has no catch, so a direct caller receives the exception.
                certificate = store.Certificates.Cast<X509Certificate2>().SingleOrDefault(x => x.Subject == certificateMetaData.Match);
            }
            else if (certificateMetaData.Name == CertificateType.CGS.ToString())
            {
                certificate = store.Certificates.Cast<X509Certificate2>().SingleOrDefault(x => x.FriendlyName == certificateMetaData.Match);
            }

            if (certificate != null)
            {
                certificateInformation = new CertificateInformation()
                {
                    FriendlyName = certificate.FriendlyName,
                    Subject = certificate.Subject,
                    NotAfter = certificate.NotAfter.ToString(),
                    Issuer = certificate.Issuer
                };
            }
            store.Close();
        }
        return certificateInformation;
    }
}
