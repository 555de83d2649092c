/*
 * Bindable settings pairing a configuration section name with a path to an identity appSettings
 * JSON file.
 */
namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration
{
    public class AtoMxConnectionSettings
    {
        public string AtoMxConnectionSection { get; set; } = "OnboardingSettings";

        public string IdentityAppSettingsPath { get; set; } = @"C:\Gemini\Identity\appSettings.json";
    }
}
