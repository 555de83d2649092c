/*
 * Represents a three-part board version, Major.Minor.Build, that can be parsed from a string,
 * formatted back and ordered numerically. SMIBoardVersions pairs a fluidics and an optics version,
 * both defaulting to 0.0.0, which IsEmpty reports as empty.
 */
using System;
using System.Text.RegularExpressions;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.FirmwareUpdateAdapter.Models
{
    public class SMIBoardVersion : IComparable
    {
        public uint Major { get; set; }
        public uint Minor { get; set; }
        public uint Build { get; set; }
        public string VersionString { get { return $"{Major}.{Minor}.{Build}"; } }
        public bool IsEmpty { get { return Major == 0 && Minor == 0 && Build == 0; } }

        /// <summary>
        /// Accepts only three dot-separated digit groups, such as 2.10.7, and throws
        /// ArgumentException otherwise. A group too large for uint passes the pattern but makes
        /// uint.Parse throw OverflowException.
        /// </summary>
        public SMIBoardVersion(string versionString)
        {
            if (IsValidSMIBoardVersion(versionString))
            {
                var versions = versionString.Split('.');
                Major = uint.Parse(versions[0]);
                Minor = uint.Parse(versions[1]);
                Build = uint.Parse(versions[2]);
            }
            else
            {
                throw new ArgumentException("The supplied version string is not valid for SMI boards.");
            }
        }

        public SMIBoardVersion(uint major, uint minor, uint build)
        {
            Major = major;
            Minor = minor;
            Build = build;
        }

        public SMIBoardVersion() { }

        public static bool IsValidSMIBoardVersion(string versionString)
        {
            Regex r = new Regex(@"^\d+\.\d+\.\d+$");
            return r.IsMatch(versionString);
        }

        /// <summary>
        /// Orders by Major, then Minor, then Build, numerically, so 1.10.0 sorts after 1.9.5. Any
        /// instance sorts after null, and an argument of another type throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }
            if (!(obj is SMIBoardVersion))
            {
                throw new ArgumentException("Object is not of type SMIBoardVersion");
            }
            var otherVersion = (SMIBoardVersion)obj;

            var majorCompare = Major.CompareTo(otherVersion.Major);
            if (majorCompare != 0)
            {
                return majorCompare;
            }

            var minorCompare = Minor.CompareTo(otherVersion.Minor);
            if (minorCompare != 0)
            {
                return minorCompare;
            }

            return Build.CompareTo(otherVersion.Build);
        }
    }

    public class SMIBoardVersions
    {
        public SMIBoardVersion FluidicsVersion { get; set; } = new SMIBoardVersion();

        public SMIBoardVersion OpticsVersion { get; set; } = new SMIBoardVersion();
    }
}
