namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService
{
    #pragma warning disable 1591
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class DtaSettingsResponse
    {
        [Newtonsoft.Json.JsonProperty("deviceSerialNumber", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DeviceSerialNumber { get; set; }

        [Newtonsoft.Json.JsonProperty("deviceSoftwareVersion", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DeviceSoftwareVersion { get; set; }

        [Newtonsoft.Json.JsonProperty("deviceType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DeviceType { get; set; }

        [Newtonsoft.Json.JsonProperty("numberOfRetries", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int NumberOfRetries { get; set; }

        [Newtonsoft.Json.JsonProperty("maxBandwidthMb", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int MaxBandwidthMb { get; set; }

        [Newtonsoft.Json.JsonProperty("roiPath", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RoiPath { get; set; }

        [Newtonsoft.Json.JsonProperty("controlCenterApiUrl", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ControlCenterApiUrl { get; set; }

        [Newtonsoft.Json.JsonProperty("tenantId", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid TenantId { get; set; }

        [Newtonsoft.Json.JsonProperty("storageName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StorageName { get; set; }

        [Newtonsoft.Json.JsonProperty("storageRegion", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StorageRegion { get; set; }

        [Newtonsoft.Json.JsonProperty("oktaUrl", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OktaUrl { get; set; }

        [Newtonsoft.Json.JsonProperty("purgeThresholdInDay", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int PurgeThresholdInDay { get; set; }

        [Newtonsoft.Json.JsonProperty("secondsBetweenHeartbeats", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int SecondsBetweenHeartbeats { get; set; }

        [Newtonsoft.Json.JsonProperty("purgeLogFilesThresholdInDay", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int PurgeLogFilesThresholdInDay { get; set; }

        [Newtonsoft.Json.JsonProperty("sqlitePurgeTablesTime", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SqlitePurgeTablesTime { get; set; }

        [Newtonsoft.Json.JsonProperty("multipartBandWidth", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int MultipartBandWidth { get; set; }

        [Newtonsoft.Json.JsonProperty("multipartnumber", Required = Newtonsoft.Json.Required.Always, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Multipartnumber { get; set; }
    }
    #pragma warning restore 1591
}
