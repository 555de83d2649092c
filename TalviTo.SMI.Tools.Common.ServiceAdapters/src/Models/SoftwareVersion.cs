/*
 * Holds a software release's name, version, release date, description and setup version; the
 * defaults apply until each property is assigned.
 */
using System;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Models
{
    public class SoftwareVersion
    {
        public string Name { get; set; } = "CosMx";
        public string Version { get; set; } = "0.0.0.0";
        public DateTime ReleaseDate { get; set; } = DateTime.UtcNow;
        public string Description { get; set; }
        public string SetupVersion { get; set; } = "0.0.0.0";
    }
}
