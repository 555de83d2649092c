/*
 * Settings for a Splunk forwarder: service name, install path and executable, login, monitored
 * folders, argument strings for removing and adding monitor paths and listing servers, and a host
 * file location. Under MemberSerialization.OptIn, Newtonsoft.Json handles only members marked
 * JsonProperty; every property here carries the attribute, so a new property needs it too or it is
 * skipped.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration
{
    [JsonObject(MemberSerialization.OptIn)]
    public class HealthMonitoringSettings
    {
        [JsonProperty]
        public int TimeOut { get; set; }

        [JsonProperty]
        public string SplunkForwarderService { get; set; }

        [JsonProperty]
        public string SplunkPath { get; set; }

        [JsonProperty]
        public string SplunkExe { get; set; }

        [JsonProperty]
        public string SplunkUser { get; set; }

        [JsonProperty]
        public string SplunkPwd { get; set; }

        [JsonProperty]
        public List<string> SplunkMonitorFolders { get; set; }

        [JsonProperty]
        public string RemoveMonitorPathArgs { get; set; }

        [JsonProperty]
        public string AddMonitorPathArgs { get; set; }

        [JsonProperty]
        public string ListServerArgs { get; set; }

        [JsonProperty]
        public string SplunkHostPath { get; set; }

        [JsonProperty]
        public string SplunkHostFileName { get; set; }
    }
}
