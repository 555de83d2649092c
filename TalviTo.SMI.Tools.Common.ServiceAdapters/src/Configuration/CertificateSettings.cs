/*
 * Maps keys to Certificate entries, each describing how to find a certificate in an X509 store by
 * StoreName, StoreLocation, match text and search attribute, plus a script path and an Installed
 * flag.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration
{
    public class CertificateSettings
    {
        public Dictionary<string, Certificate> Certificates { get; set; }
    }

    public class Certificate
    {
        public string ScriptFilePath { get; set; }

        public string Name { get; set; }

        public string Match { get; set; }

        public string SearchAttribute { get; set; }

        public string StoreName { get; set; }

        public StoreLocation StoreLocation { get; set; }

        public bool Installed { get; set; }
    }
}
