namespace TalviTo.SMI.Tools.Common.ServiceClients.AppTrigger
{
    /// <summary>
    /// Interface for calling the AppTriggerEnumVersion. Implement this for 
    /// each new version of AppTrigger.
    /// </summary>
    public interface IAppTriggerEnumVersion
    {
        /// <summary>
        /// Holds the error text from the last failed lookup or conversion; the interface sets no
        /// rule for when it is cleared.
        /// </summary>
        string Error { get; set; }
        int GetValue();
        /// <summary>
        /// Maps an integer value of this version's enum to its serialized name.
        /// </summary>
        string GetValueString(int state);
        int GetValueFromString(string value);
        // Each version must identify states for navigation
        int GetStartScanAreaSelection();
        int GetStartFovSelection();
        int GetStartAwaitFovSelection();
        int GetStartAwaitCycling();
        int GetEnterIdle();
        int GetStartLoadBottles();
        int GetStartValidateTrayTypeClean();
    }
}
