using Microsoft.Data.Sqlite;
using Newtonsoft.Json;
using System.ServiceProcess;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration
{
    /// <summary>
    /// Schema types a batch can be sent under.
    /// </summary>
    public enum BatchSchemaType
    {
        SMIFlowcell,
        SMIMorphologyVisualization,
        SMIPreviewScan,
    }

    public enum CertificateType
    {
        CosMx,
        CGS
    }
}
