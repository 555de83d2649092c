/*
 * Holds an enable switch, on by default, and a Delay defaulting to 1000.
 */
namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration
{
    public class MicrosoftUpdateSettings
    {
        public bool Enable { get; set; } = true;
        public int Delay    { get; set; } = 1000;
    }
}
