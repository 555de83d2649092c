using System.Collections.Generic;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;

namespace TalviTo.SMI.Tools.Common.ServiceClients.AppState
{
    /// <summary>
    /// Defines all the helper functions for transitioning applciation state
    /// </summary>
    public interface IAppStateEnumVersion
    {
        /// <summary>
        /// Gets or sets the string to describe the current error, if present
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// Gets the <see cref="AppState"/> enum int value for the state
        /// </summary>
        /// <returns><see cref="AppState"/> enum int value for the state</returns>
        public int GetValue();

        /// <summary>
        /// Gets the string value for the state
        /// </summary>
        /// <returns>The string value for the state</returns>
        public string GetValueString(int state);

        /// <summary>
        /// Gets the <see cref="AppState"/> enum int value for a string representation of a state
        /// </summary>
        /// <returns>The <see cref="AppState"/> enum int value for the state from a string, which defaults to enum 0 - <see cref="AppState.Initializing"/></returns>
        public int GetValueFromString(string value);

        /// <summary>
        /// Gets the value for <see cref="AppState.Idle"/> state
        /// </summary>
        /// <returns>The <see cref="AppState"/> enum int value for <see cref="AppState.Idle"/></returns>
        public int GetIdle();

        /// <summary>
        /// Gets the value for <see cref="AppState.CriticalError"/> state
        /// </summary>
        /// <returns>The <see cref="AppState"/> enum int value for <see cref="AppState.CriticalError"/></returns>
        public int GetCriticalError();

        /// <summary>
        /// Gets the value for <see cref="AppState.RunSetup"/> state
        /// </summary>
        /// <returns>The <see cref="AppState"/> enum int value for <see cref="AppState.RunSetup"/></returns>
        public int GetRunSetup();

        /// <summary>
        /// Gets the value for <see cref="AppState.ProcessingRun"/> state
        /// </summary>
        /// <returns>The <see cref="AppState"/> enum int value for <see cref="AppState.ProcessingRun"/></returns>
        public int GetProcessingRun();

        /// <summary>
        /// Gets the value for <see cref="AppState.LoadInstrument"/> state
        /// </summary>
        /// <returns>The <see cref="AppState"/> enum int value for <see cref="AppState.LoadInstrument"/></returns>
        public int GetLoadInstrument();

        /// <summary>
        /// Gets the value for <see cref="AppState.AwaitLoadBottles"/> state
        /// </summary>
        /// <returns>The <see cref="AppState"/> enum int value for <see cref="AppState.AwaitLoadBottles"/></returns>
        public int GetAwaitLoadBottles();

        /// <summary>
        /// Gets the value for <see cref="AppState.AwaitTrayRemoveInvalidClean"/> state
        /// </summary>
        /// <returns>The <see cref="AppState"/> enum int value for <see cref="AppState.AwaitTrayRemoveInvalidClean"/></returns>
        public int GetAwaitTrayRemoveInvalidClean();

        /// <summary>
        /// Gets the value for <see cref="AppState.AwaitTrayRemoveClean"/> state
        /// </summary>
        /// <returns>The <see cref="AppState"/> enum int value for <see cref="AppState.AwaitTrayRemoveClean"/></returns>
        public int GetAwaitTrayRemoveClean();

        /// <summary>
        /// Gets the value for <see cref="AppState.AwaitTrayPresentClean"/> state
        /// </summary>
        /// <returns>The <see cref="AppState"/> enum int value for <see cref="AppState.AwaitTrayPresentClean"/></returns>
        public int GetAwaitTrayPresentClean();

        /// <summary>
        /// Gets the value for <see cref="AppState.AwaitTrayRemoveNotInsertedClean"/> state
        /// </summary>
        /// <returns>The <see cref="AppState"/> enum int value for <see cref="AppState.AwaitTrayRemoveNotInsertedClean"/></returns>
        public int GetAwaitTrayRemoveNotInsertedClean();

        /// <summary>
        /// Gets the value for <see cref="AppState.TissueFindScanSetupAcquire"/> state
        /// </summary>
        /// <returns>The <see cref="AppState"/> enum int value for <see cref="AppState.TissueFindScanSetupAcquire"/></returns>
        public int GetTissueFindScanSetupAcquire();

        /// <summary>
        /// Gets the value for <see cref="AppState.AwaitTissueFindScanSetupAcquire"/> state
        /// </summary>
        /// <returns>The <see cref="AppState"/> enum int value for <see cref="AppState.AwaitTissueFindScanSetupAcquire"/></returns>
        public int GetAwaitTissueFindScanSetupAcquire();

        /// <summary>
        /// Gets the value for <see cref="AppState.ScanAreaSelection"/> state
        /// </summary>
        /// <returns>The <see cref="AppState"/> enum int value for <see cref="AppState.ScanAreaSelection"/></returns>
        public int GetScanAreaSelection();

        /// <summary>
        /// Gets the value for <see cref="AppState.PreviewScan"/> state
        /// </summary>
        /// <returns>The <see cref="AppState"/> enum int value for <see cref="AppState.PreviewScan"/></returns>
        public int GetPreviewScan();

        /// <summary>
        /// Gets the value for <see cref="AppState.AwaitPreviewScan"/> state
        /// </summary>
        /// <returns>The <see cref="AppState"/> enum int value for <see cref="AppState.AwaitPreviewScan"/></returns>
        public int GetAwaitPreviewScan();

        /// <summary>
        /// Gets the value for <see cref="AppState.FovSelection"/> state
        /// </summary>
        /// <returns>The <see cref="AppState"/> enum int value for <see cref="AppState.FovSelection"/></returns>
        public int GetFovSelection();

        /// <summary>
        /// Gets the value for <see cref="AppState.AwaitFovSelection"/> state
        /// </summary>
        /// <returns>The <see cref="AppState"/> enum int value for <see cref="AppState.AwaitFovSelection"/></returns>
        public int GetAwaitFovSelection();

        /// <summary>
        /// Gets the value for <see cref="AppState.Cycling"/> state
        /// </summary>
        /// <returns>The <see cref="AppState"/> enum int value for <see cref="AppState.Cycling"/></returns>
        public int GetCycling();

        /// <summary>
        /// Gets the value for <see cref="AppState.CleanSetup"/> state
        /// </summary>
        /// <returns>The <see cref="AppState"/> enum int value for <see cref="AppState.CleanSetup"/></returns>
        public int GetCleanSetup();

        /// <summary>
        /// Gets the value for <see cref="AppState.UnloadEmptyWaste"/> state
        /// </summary>
        /// <returns>The <see cref="AppState"/> enum int value for <see cref="AppState.UnloadEmptyWaste"/></returns>
        public int GetUnloadEmptyWaste();

        /// <summary>
        /// Gets the value for <see cref="AppState.UnloadFlowCells"/> state
        /// </summary>
        /// <returns>The <see cref="AppState"/> enum int value for <see cref="AppState.UnloadFlowCells"/></returns>
        public int GetUnloadFlowCells();

        /// <summary>
        /// Gets the value for <see cref="AppState.RunComplete"/> state
        /// </summary>
        /// <returns>The <see cref="AppState"/> enum int value for <see cref="AppState.RunComplete"/></returns>
        public int GetRunComplete();

        /// <summary>
        /// Checks to see if <see cref="AppState"/> is an automation state
        /// </summary>
        /// <param name="state">The current <see cref="AppState"/></param>
        /// <returns>A boolean for if <see cref="AppState"/> is an automation state</returns>
        public bool IsAutomation(int state);

        /// <summary>
        /// Checks to see if current <see cref="AppState"/> and <see cref="HardwareStatus"/> is valid
        /// </summary>
        /// <param name="appState">The current <see cref="AppState"/></param>
        /// <param name="hwStatus">The current <see cref="HardwareStatus"/></param>
        /// <returns>A boolean for if <see cref="AppState"/> and <see cref="HardwareStatus"/> combination is valid</returns>
        public bool IsInvalidState(int appState, HardwareStatus hwStatus);

        /// <summary>
        /// Checks to see if <see cref="AppState"/> is past a given super state
        /// </summary>
        /// <param name="appState">The current <see cref="AppState"/></param>
        /// <param name="curSuperState">The current <see cref="AppState"/> super state</param>
        /// <returns>A boolean for if the <see cref="AppState"/> is past a given super state</returns>
        public bool IsPastSuperState(int appState, int curSuperState);

        /// <summary>
        /// Checks to see if <see cref="AppState"/> is a processing run state
        /// </summary>
        /// <param name="appState">The current <see cref="AppState"/></param>
        /// <returns>A boolean for if the <see cref="AppState"/> is a processing run state</returns>
        public bool IsProcessingRunState(int appState);

        /// <summary>
        /// Gets the active <see cref="AppState"/> super state
        /// </summary>
        /// <param name="appState">The current <see cref="AppState"/></param>
        /// <returns>The active <see cref="AppState"/> super state</returns>
        public int GetActiveSuperState(int appState);

        /// <summary>
        /// Gets a list of <see cref="AppState"/> from an application trigger <see cref="Models.ApplicationTriggers"/>
        /// </summary>
        /// <param name="trigger">The current <see cref="Models.ApplicationTriggers"/> value</param>
        /// <returns>A list of <see cref="AppState"/> values.  If <see cref="List{AppState}"/> is empty, <see cref="Models.ApplicationTriggers"/> is not currently available</returns>
        public List<int> GetAppStatesForTrigger(int trigger);

        /// <summary>
        /// Gets the parent <see cref="AppState"/> for a given application trigger <see cref="Models.ApplicationTriggers"/>
        /// </summary>
        /// <param name="trigger">The current <see cref="Models.ApplicationTriggers"/> value</param>
        /// <returns>An <see cref="AppState"/> value for the application trigger</returns>
        public int GetAppStateParentForTrigger(int trigger);
    }
}
