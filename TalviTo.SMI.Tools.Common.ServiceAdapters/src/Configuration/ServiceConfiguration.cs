/*
 * Enums shared by the adapters for service kind, startup mode, batch schema type and certificate
 * type. Values follow declaration order, starting at 0.
 */
using Microsoft.Data.Sqlite;
using Newtonsoft.Json;
using System.ServiceProcess;


namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration
{
    public enum ServiceType
    {
        TalviTo,
        OEM
    }

    public enum StartupType
    {
        Manual,
        Automatic,
        Disabled
    }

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
