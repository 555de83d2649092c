/*
 * Contract for reading certificate information: list all certificates, fetch one by name, or look
 * one up from Certificate metadata; Error is exposed as settable text.
 */
using System.Collections.Generic;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
namespace TalviTo.SMI.Tools.Common.ServiceAdapters.CertificateAdapter
{
    public interface ICertificateAdapter
	{
		string Error { get; set; }
		List<CertificateInformation> GetCertificates();
		CertificateInformation GetCertificate(string name);
		CertificateInformation LookupCertificate(Certificate certificateMetaData);
    }
}
