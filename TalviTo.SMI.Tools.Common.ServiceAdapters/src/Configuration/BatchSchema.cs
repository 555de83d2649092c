/*
 * Describes a batch schema by its name and version strings plus a BatchSchemaType kind.
 */
using System.Text.Json.Serialization;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration
{
    public class BatchSchema
    {
        public string SchemaName { get; set; }

        public BatchSchemaType SchemaType { get; set; }

        public string SchemaVersion { get; set; }
    }
}
