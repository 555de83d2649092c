using System;
using System.Collections.Generic;
using TalviTo.SMI.Common.Settings;

namespace TalviTo.SMI.Tools.Common.APIVersion
{
    /// <summary>
    /// Maps the installed instrument software version to its API generation. A version maps to the
    /// newest generation whose first version it has reached; a version below the first one, or one
    /// that does not parse, maps to the oldest.
    /// </summary>
    public class CosMxServiceAPI : ICosMxServiceAPI
    {
        // First software version of each API generation, oldest first.
        private static readonly List<KeyValuePair<Version, CosMxAPIVersion>> FirstVersions = new List<KeyValuePair<Version, CosMxAPIVersion>>
        {
            new KeyValuePair<Version, CosMxAPIVersion>(new Version(1, 1), CosMxAPIVersion.V11),
            new KeyValuePair<Version, CosMxAPIVersion>(new Version(1, 2), CosMxAPIVersion.V12),
            new KeyValuePair<Version, CosMxAPIVersion>(new Version(1, 3), CosMxAPIVersion.V13),
            new KeyValuePair<Version, CosMxAPIVersion>(new Version(1, 4), CosMxAPIVersion.V14),
            new KeyValuePair<Version, CosMxAPIVersion>(new Version(4, 0), CosMxAPIVersion.v4_0),
            new KeyValuePair<Version, CosMxAPIVersion>(new Version(6, 1, 201150), CosMxAPIVersion.v6x1x201150),
        };

        private readonly IVersionSettingsManagement versionSettingsManagement;

        public CosMxServiceAPI(IVersionSettingsManagement versionSettingsManagement)
        {
            this.versionSettingsManagement = versionSettingsManagement;
        }

        /// <summary>
        /// The installed version, or "0.0.0.0" when the version settings cannot be read.
        /// </summary>
        public string GetCosMxVersion()
        {
            string cosMxVersion = "0.0.0.0";
            var versionSettings = versionSettingsManagement.Read();
            if (versionSettings != null && !string.IsNullOrEmpty(versionSettings.Version))
            {
                cosMxVersion = versionSettings.Version;
            }
            return cosMxVersion;
        }

        public CosMxAPIVersion GetCosMxAPIVersion(string cosMxVersion)
        {
            CosMxAPIVersion apiVersion = FirstVersions[0].Value;
            if (Version.TryParse(cosMxVersion, out Version version))
            {
                foreach (var firstVersion in FirstVersions)
                {
                    if (version >= firstVersion.Key)
                    {
                        apiVersion = firstVersion.Value;
                    }
                }
            }
            return apiVersion;
        }

        /// <summary>
        /// Version segment of the CGS configuration routes.
        /// </summary>
        public string GetDtaAPIVersion()
        {
            return "v1";
        }

        /// <summary>
        /// Version segment of the CES routes: "v2" from API v4.0 on, "v1" before.
        /// </summary>
        public string GetCesAPIVersion(string cosMxVersion)
        {
            return GetCosMxAPIVersion(cosMxVersion) < CosMxAPIVersion.v4_0 ? "v1" : "v2";
        }
    }
}
