/*
 * Names local configuration files to look for: a Distortion directory with a result search pattern
 * and wildcard patterns for a result CSV and x and y distortion map TIFFs, plus a tray
 * configuration directory and its default scan-area JSON file.
 */
using System.Collections.Generic;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration
{
    public class LocalConfigDependencySettings
    {
        public string DistortionCorrectionDirectory { get; set; } = "Distortion";

        public string DistortionCorrectionResultSearchString { get; set; } = "*MeasureDistortion";

        public List<string> DistortionCorrectionFileSearchStrings { get; set; } = new List<string>
        {
            "*MeasureDistortion_result.csv",
            "*xDistortionMap.tif",
            "*yDistortionMap.tif"
        };

        public string TrayConfigurationsDirectory { get; set; } = "TrayConfigurations";

        public string TrayScanAreaConfigurationFile { get; set; } = "TraySlideConfiguration_000313mm2_defaults.json";
    }
}
