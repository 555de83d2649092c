
/*
 * Defines the JSON contracts for reading and updating instrument configuration, serialized with
 * Newtonsoft.Json. DeviceSoftwareVersionRequest, NumberOfRetriesInstrumentConfigration and
 * PartialInstrumentConfiguration each carry one or two settings, while DTAInstrumentConfiguration
 * holds the full set. No member is Required.Always, so any field may be missing from input JSON.
 * Missing ints read as 0, missing strings read as null, and null strings are left out of written
 * JSON.
 */
namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.DTAInstrumentConfigClient
{
    using System = global::System;
    /// <summary>
    /// DeviceSoftwareVersion is DisallowNull, so the field may be absent from input, but an
    /// explicit JSON null throws during deserialization.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class DeviceSoftwareVersionRequest 
    {
        [global::Newtonsoft.Json.JsonProperty("deviceSoftwareVersion", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DeviceSoftwareVersion { get; set; } = default!;

    }

    /// <summary>
    /// Carries only the retry count. As an int it is always written, and it reads as 0 when the
    /// field is absent.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class NumberOfRetriesInstrumentConfigration 
    {
        [global::Newtonsoft.Json.JsonProperty("numberOfRetries", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int NumberOfRetries { get; set; }

    }

    /// <summary>
    /// Both settings are ints, so the JSON always contains both fields. A setting that was never
    /// assigned goes out as 0.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class PartialInstrumentConfiguration 
    {
        [global::Newtonsoft.Json.JsonProperty("numberOfRetries", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int NumberOfRetries { get; set; }

        [global::Newtonsoft.Json.JsonProperty("maxBandwidthMb", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int MaxBandwidthMb { get; set; }

    }

    /// <summary>
    /// Full configuration record. The strings are Required.Default, so they may be null or absent
    /// and are omitted from output while null. Every int is DisallowNull and is always written.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class DTAInstrumentConfiguration 
    {
        [global::Newtonsoft.Json.JsonProperty("deviceSerialNumber", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DeviceSerialNumber { get; set; } = default!;

        [global::Newtonsoft.Json.JsonProperty("deviceSoftwareVersion", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DeviceSoftwareVersion { get; set; } = default!;

        [global::Newtonsoft.Json.JsonProperty("deviceType", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DeviceType { get; set; } = default!;

        [global::Newtonsoft.Json.JsonProperty("numberOfRetries", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int NumberOfRetries { get; set; }

        [global::Newtonsoft.Json.JsonProperty("maxBandwidthMb", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int MaxBandwidthMb { get; set; }

        [global::Newtonsoft.Json.JsonProperty("roiPath", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RoiPath { get; set; } = default!;

        /// <summary>
        /// The URL and storage settings are plain strings, and nothing here checks their format.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("controlCenterApiUrl", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ControlCenterApiUrl { get; set; } = default!;

        [global::Newtonsoft.Json.JsonProperty("tenantId", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid TenantId { get; set; }

        [global::Newtonsoft.Json.JsonProperty("storageName", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StorageName { get; set; } = default!;

        [global::Newtonsoft.Json.JsonProperty("storageRegion", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StorageRegion { get; set; } = default!;

        [global::Newtonsoft.Json.JsonProperty("oktaUrl", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OktaUrl { get; set; } = default!;

        /// <summary>
        /// Thresholds and intervals are plain ints whose units are given only by their names. No
        /// range is enforced, so 0 or negative values pass through.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("purgeThresholdInDay", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int PurgeThresholdInDay { get; set; }

        [global::Newtonsoft.Json.JsonProperty("secondsBetweenHeartbeats", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int SecondsBetweenHeartbeats { get; set; }

        [global::Newtonsoft.Json.JsonProperty("purgeLogFilesThresholdInDay", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int PurgeLogFilesThresholdInDay { get; set; }

        /// <summary>
        /// SqlitePurgeTablesTime is kept as text; this class neither parses nor validates it.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("sqlitePurgeTablesTime", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SqlitePurgeTablesTime { get; set; } = default!;

        [global::Newtonsoft.Json.JsonProperty("multipartBandWidth", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int MultipartBandWidth { get; set; }

        /// <summary>
        /// The JSON name is multipartnumber, all lower case, unlike the camelCase names of the
        /// other fields, and this class writes it with that exact spelling.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("multipartnumber", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Multipartnumber { get; set; }

    }

}
