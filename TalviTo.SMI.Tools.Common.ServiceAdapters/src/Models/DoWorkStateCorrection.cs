namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Models
{
    using System.Collections.Generic;
    using TalviTo.SMI.Tools.Common.ServiceClients.AppState;
    using TalviTo.SMI.Tools.Common.ServiceClients.AppTrigger;
    using TalviTo.SMI.Tools.Common.ServiceClients.Models;
    using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;
    using ApplicationService = TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;

    /// <summary>
    /// Instrument correction.
    /// </summary>
    public class DoWorkStateCorrection
    {
        /// <summary>
        /// Lookups tied to one state and trigger version. The int properties below only make sense
        /// when read through these same version objects.
        /// </summary>
        private readonly IAppStateEnumVersion appStateEnumVersion;
        private readonly IAppTriggerEnumVersion appTriggerEnumVersion;

        /// <summary>
        /// Gets or sets display message.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the current application state.
        /// Set to IAppState.Value.
        /// </summary>
        public int CurrentAppState { get; set; }

        /// <summary>
        /// Gets or sets the application trigger. Set to IAppTrigger.Value
        /// </summary>
        public int Trigger { get; set; }

        /// <summary>
        /// Gets valid application states. Set to IAppState.Value
        /// </summary>
        public List<int> AppStates { get; set; } = new List<int>();

        /// <summary>
        /// Gets or sets the parent application state trigger.
        /// </summary>
        public int AppStateParent { get; set; } = 3;

        /// <summary>
        /// Gets or sets hardware status, used to determine next hardware state.
        /// </summary>
        public HardwareStatus HardwareStatus { get; set; } = ApplicationService.HardwareStatus.Idle;

        /// <summary>
        /// Gets or sets the file type, used to determine the safest path for next steps
        /// </summary>
        public FileTypeEnums FileType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether trigger for the current app state is valid.
        /// </summary>
        public bool ValidStateCorrection { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the hs performing an automated state transition.
        /// </summary>
        public bool AutomationState { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DoWorkStateCorrection"/> class.
        /// </summary>
        /// <param name="appStateEnumVersion">Application state version enumeration.</param>
        /// <param name="appTriggerEnumVersion">Application trigger version enumeration.</param>
        public DoWorkStateCorrection(IAppStateEnumVersion appStateEnumVersion, IAppTriggerEnumVersion appTriggerEnumVersion)
        {
            // This overload leaves Trigger, CurrentAppState and AppStates at their defaults.
            // AppStateParent starts at 3, and ValidStateCorrection stays false until a caller sets
            // it.
            this.appStateEnumVersion = appStateEnumVersion;
            this.appTriggerEnumVersion = appTriggerEnumVersion;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DoWorkStateCorrection"/> class. This overload configures
        /// based on the triggerName and STATE it is being requested for in the off chance the event publishing
        /// got behind.
        /// </summary>
        /// <param name="trigger">Trigger name.</param>
        /// <param name="appState">Application machine STATE Name</param>
        /// <param name="appStateEnumVersion">Application state version enumeration.</param>
        /// <param name="appTriggerEnumVersion">Application trigger version enumeration.</param>
        public DoWorkStateCorrection(string trigger, string appState, IAppStateEnumVersion appStateEnumVersion, IAppTriggerEnumVersion appTriggerEnumVersion)
        {
            this.appStateEnumVersion = appStateEnumVersion;
            this.appTriggerEnumVersion = appTriggerEnumVersion;

            // Order matters here. Trigger must be resolved first, because AppStates and
            // AppStateParent are looked up from it.
            Trigger = this.appTriggerEnumVersion.GetValueFromString(trigger);
            CurrentAppState = this.appStateEnumVersion.GetValueFromString(appState);
            AppStates = this.appStateEnumVersion.GetAppStatesForTrigger(Trigger);
            AppStateParent = appStateEnumVersion.GetAppStateParentForTrigger(Trigger);

            // Only the triggers below change HardwareStatus. Any other trigger keeps the Idle
            // default, and FileType is set only for the first two.
            if (Trigger == this.appTriggerEnumVersion.GetStartScanAreaSelection())
            {
                HardwareStatus = HardwareStatus.WaitingForDispository;
                FileType = FileTypeEnums.TissueScan;
            }
            else if (Trigger == this.appTriggerEnumVersion.GetStartFovSelection())
            {
                HardwareStatus = HardwareStatus.WaitingForFovSelection;
                FileType = FileTypeEnums.PreviewScan;
            }
            else if (Trigger == this.appTriggerEnumVersion.GetStartAwaitFovSelection())
            {
                HardwareStatus = HardwareStatus.Idle;
            }
            else if (Trigger == this.appTriggerEnumVersion.GetStartValidateTrayTypeClean())
            {
                HardwareStatus = HardwareStatus.Idle;
            }
            else if (Trigger == this.appTriggerEnumVersion.GetEnterIdle())
            {
                HardwareStatus = HardwareStatus.Idle;
            }

            // These run last because they read CurrentAppState and AppStates set above. They are
            // snapshots and are not recomputed if those properties change later.
            AutomationState = IsAutomationState(CurrentAppState);
            ValidStateCorrection = IsCorrectStateForTrigger();
        }

        /// <summary>
        /// Checks to see that the app state and trigger are valid
        /// </summary>
        /// <returns>Returns true if the trigger is applicable to the current state.</returns>
        public bool IsCorrectStateForTrigger()
        {
            // Plain membership test. An empty AppStates list always gives false.
            bool result = false;
            foreach (int state in AppStates)
            {
                if (CurrentAppState == state)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns true if the machine is busy and performing automated tasks.
        /// </summary>
        /// <param name="appState">Application state value.</param>
        /// <returns>Returns true if machine is busy performing automated tasks.</returns>
        public bool IsAutomationState(int appState)
        {
            return appStateEnumVersion.IsAutomation(appState);
        }

        /// <summary>
        /// Checks whether the application state is invalid for the hardware status.
        /// </summary>
        /// <param name="appState">Application state value.</param>
        /// <param name="hwStatus">Hardware status.</param>
        /// <returns>Returns true if the state is invalid; the message is set to the reason.</returns>
        public bool IsInvalidState(int appState, HardwareStatus hwStatus)
        {
            // Message is written only when the state is invalid. A valid result leaves any earlier
            // message in place.
            bool invalid = appStateEnumVersion.IsInvalidState(appState, hwStatus);
            if (invalid)
            {
                Message = appStateEnumVersion.Error;
            }

            return invalid;
        }

        /// <summary>
        /// States for a prepexchange trigger.
        /// </summary>
        /// <returns>Returns the app states for a prepexchange trigger.</returns>
        public List<string> ToAppStates()
        {
            // Names keep the order of AppStates, and each value is mapped back through the same
            // state version.
            List<string> states = new List<string>();
            foreach (int state in AppStates)
            {
                states.Add(appStateEnumVersion.GetValueString(state));
            }

            return states;
        }
    }
}
