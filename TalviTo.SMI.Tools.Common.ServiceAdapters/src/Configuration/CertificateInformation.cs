/*
 * Plain text record of a certificate's issuer, subject, friendly name and NotAfter value, all kept
 * as strings.
 */
namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration
{
    public class CertificateInformation
    {
        public string Issuer { get; set; }

        public string NotAfter { get; set; }

        public string Subject { get; set; }

        public string FriendlyName { get; set; }
    }
}
