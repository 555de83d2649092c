/*
 * Two implementations of IAppStateEnumVersion map a run state, passed around as a plain int, onto
 * the Version20 or Version21 AppState enum and answer questions about it. Callers can convert
 * between ints and names, fetch the int for named states, and classify a state as awaiting
 * automation, inconsistent with hardware status, part of a processing run, or past a given super
 * state. GetActiveSuperState folds a state into its parent super state, and IsPastSuperState
 * compares a state against such a parent. Much of this logic depends on the numeric order of the
 * enum members. The two classes differ only in the enums they bind to and in two extra debug
 * states that Version21 folds into CleanSetup.
 */
using System.Collections.Generic;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;

namespace TalviTo.SMI.Tools.Common.ServiceClients.AppState
{
    using AppState = TalviTo.SMI.Tools.Common.ServiceClients.AppState.Version20.AppState;

    /// <summary>
    /// Binds every lookup to the Version20 AppState and AppTrigger enums through the alias above,
    /// casting between int and enum so callers never handle the enum type directly.
    /// </summary>
    public class AppStateEnumVersion20 : IAppStateEnumVersion
    {
        /// <summary>
        /// Holds the state passed to AppStateEnumVersion11Wrapper; until that call it is the enum
        /// default, so GetValue returns 0.
        /// </summary>
        private AppState value;
        /// <summary>
        /// Written only by IsInvalidState when it returns true; a false result leaves the previous
        /// message in place, so read it right after a true result.
        /// </summary>
        public string Error { get; set; }

        public void AppStateEnumVersion11Wrapper(AppState val)
        {
            // Stores the state for later reads through GetValue; no other method in this class
            // reads the field.
            value = val;
        }

        public int GetValue()
        {
            // Returns the stored enum as its underlying int, the same form every other method
            // takes and returns.
            return (int)value;
        }

        public int GetValueFromString(string text)
        {
            // When text names no member, TryParse leaves e at the enum default and the result is
            // 0; a numeric string such as "999" parses to that number even if no member has it.
            AppState.TryParse(text, out AppState e);
            return (int)e;
        }

        public string GetValueString(int state)
        {
            // The cast accepts any int; for a value with no matching member ToString yields its
            // digits, so 999 becomes "999".
            AppState e = (AppState)state;
            return e.ToString();
        }

        // Set aliases for all AppStates
        public int GetIdle()
        {
            // Each getter below returns the int of one named member, so callers can compare
            // against ints from GetValue or the other methods without referencing the versioned
            // enum.
            return (int)AppState.Idle;
        }

        public int GetCriticalError()
        {
            return (int)AppState.CriticalError;
        }

        public int GetRunSetup()
        {
            return (int)AppState.RunSetup;
        }

        public int GetRunSetupLanding()
        {
            return (int)AppState.RunSetupLanding;
        }

        public int GetProcessingRun()
        {
            return (int)AppState.ProcessingRun;
        }

        public int GetAwaitLoadBottles()
        {
            return (int)AppState.AwaitLoadBottles;
        }

        public int GetAwaitTrayPresentClean()
        {
            return (int)AppState.AwaitTrayPresentClean;
        }

        public int GetAwaitTrayRemoveNotInsertedClean()
        {
            return (int)AppState.AwaitTrayRemoveNotInsertedClean;
        }

        public int GetAwaitTrayRemoveClean()
        {
            return (int)AppState.AwaitTrayRemoveClean;
        }

        public int GetAwaitTrayRemoveInvalidClean()
        {
            return (int)AppState.AwaitTrayRemoveInvalidClean;
        }

        public int GetLoadInstrument()
        {
            return (int)AppState.LoadInstrument;
        }

        public int GetTissueFindScanSetupAcquire()
        {
            return (int)AppState.TissueFindScanSetupAcquire;
        }

        public int GetAwaitTissueFindScanSetupAcquire()
        {
            return (int)AppState.AwaitTissueFindScanSetupAcquire;
        }

        public int GetScanAreaSelection()
        {
            return (int)AppState.ScanAreaSelection;
        }

        public int GetPreviewScan()
        {
            return (int)AppState.PreviewScan;
        }

        public int GetAwaitPreviewScan()
        {
            return (int)AppState.AwaitPreviewScan;
        }

        public int GetFovSelection()
        {
            return (int)AppState.FovSelection;
        }

        public int GetAwaitFovSelection()
        {
            return (int)AppState.AwaitFovSelection;
        }

        public int GetCycling()
        {
            return (int)AppState.Cycling;
        }

        public int GetCleanSetup()
        {
            return (int)AppState.CleanSetup;
        }

        public int GetUnloadEmptyWaste()
        {
            return (int)AppState.UnloadEmptyWaste; ;
        }

        public int GetUnloadFlowCells()
        {
            return (int)AppState.UnloadFlowCells;
        }

        public int GetRunComplete()
        {
            return (int)AppState.RunComplete;
        }

        // Alias utilities
        public bool IsAutomation(int state)
        {
            // Returns true only for the seven await states listed; any other int, including
            // undefined values, falls to default and yields false.
            bool isAuto;

            switch (state)
            {
                case (int)AppState.AwaitScanAreaSelection:
                case (int)AppState.AwaitTissueFindScanSetupAcquire:
                case (int)AppState.AwaitAutomatedScanControlHandler:
                case (int)AppState.AwaitAutIntensity:
                case (int)AppState.AwaitPreviewScan:
                case (int)AppState.AwaitFovSelection2:
                case (int)AppState.AwaitTissueFindAutofocus:
                    isAuto = true;
                    break;
                default:
                    isAuto = false;
                    break;
            }

            return isAuto;
        }

        public bool IsInvalidState(int appState, HardwareStatus hwStatus)
        {
            bool isInvalid;

            // Three groups make a state invalid: automation await states while hardware reports
            // Idle, RunComplete and CriticalError, and tray states awaiting a consumable. Every
            // other state is valid whatever hwStatus says.
            switch (appState)
            {
                case (int)AppState.AwaitScanAreaSelection:
                case (int)AppState.Cycling:
                case (int)AppState.AwaitAutomatedScanControlHandler:
                case (int)AppState.AwaitAutIntensity:
                case (int)AppState.AwaitPreviewScan:
                case (int)AppState.AwaitTissueFindScanSetupAcquire:
                case (int)AppState.AwaitFovSelection2:
                case (int)AppState.AwaitTissueFindAutofocus:
                    // Only an Idle hardware status can make an automation state invalid; any other
                    // status returns false for this group.
                    if (hwStatus == HardwareStatus.Idle)
                    {
                        // EnterIdle serves as a sentinel meaning no corrective trigger was found;
                        // only the three states in the inner switch replace it.
                        AppTrigger.Version20.AppTrigger transition = AppTrigger.Version20.AppTrigger.EnterIdle;
                        switch (appState)
                        {
                            case (int)AppState.AwaitTissueFindScanSetupAcquire:
                                transition = AppTrigger.Version20.AppTrigger.StartScanAreaSelection;
                                break;
                            case (int)AppState.AwaitPreviewScan:
                                transition = AppTrigger.Version20.AppTrigger.StartFovSelection;
                                break;
                            case (int)AppState.Cycling:
                                transition = AppTrigger.Version20.AppTrigger.StartAwaitFovSelection;
                                break;
                        }
                        // Example: Cycling with hardware Idle picks StartAwaitFovSelection, so the
                        // result is true and Error names that trigger. AwaitAutIntensity with
                        // hardware Idle keeps the sentinel and returns false.
                        if (transition != AppTrigger.Version20.AppTrigger.EnterIdle)
                        {
                            isInvalid = true;
                            // The trigger enum interpolates by member name, so the message tells
                            // the user which trigger to run.
                            Error = $"Run state is awaiting automation, but hardware is idle. To correct this issue, click State Management tab, then select and run {transition} trigger";
                        }
                        else
                        {
                            isInvalid = false;
                        }
                    }
                    else
                    {
                        isInvalid = false;
                    }
                    break;
                case (int)AppState.RunComplete:
                    isInvalid = true;
                    // appState is an int here, so the message shows its numeric value, while the
                    // trigger prints by name.
                    Error = $"Run state is {appState}, but should be Idle. To correct, click State Management tab, then select and run {AppTrigger.Version20.AppTrigger.EnterIdle} trigger";
                    break;
                case (int)AppState.CriticalError:
                    isInvalid = true;
                    Error = $"Run state is {appState}. To correct, click State Management tab, then select and run {AppTrigger.Version20.AppTrigger.EnterIdle} trigger";
                    break;
                case (int)AppState.AwaitTrayPresentWash1:
                case (int)AppState.AwaitTrayPresentWash2:
                case (int)AppState.AwaitTrayPresentWash3:
                case (int)AppState.AwaitTrayPresentSsbBath1:
                case (int)AppState.AwaitTrayPresentSsbBath2:
                case (int)AppState.AwaitTrayPresentSsbBath3:
                case (int)AppState.AwaitTrayPresentSsbBath4:
                case (int)AppState.AwaitTrayPresentSsbBath5:
                case (int)AppState.AwaitTrayRemoveNotInsertedClean:
                case (int)AppState.AwaitTrayRemoveInvalidClean:
                    isInvalid = true;
                    // These ten states share one consumable message and name no corrective
                    // trigger.
                    Error = $"Run state is {appState}. Insert correct consumable.";
                    break;
                default:
                    isInvalid = false;
                    break;
            }

            return isInvalid;
        }

        public bool IsPastSuperState(int appState, int curSuperState)
        {
            // Checks run in a fixed order and the first matching branch decides, so the special
            // ranges must stay ahead of the numeric fallback at the end. The debug tray-present
            // range, bounds inclusive, counts as past only for the RunSetup and LoadInstrument
            // super states.
            if (appState >= (int)AppState.DebugWashTrayPresent1 && appState <= (int)AppState.DebugSsbBathTrayPresent5)
            {
                if (curSuperState == (int)AppState.RunSetup || curSuperState == (int)AppState.LoadInstrument)
                {
                    return true;
                }

                return false;
            }

            // This inclusive range from EndCleanSetup to DebugWashUnloadFlowCells1 counts as past
            // unless the super state is UnloadEmptyWaste, UnloadFlowCells or Idle. It relies on
            // the enum numbering keeping those members contiguous.
            if (appState >= (int)AppState.EndCleanSetup && appState <= (int)AppState.DebugWashUnloadFlowCells1)
            {
                if (curSuperState == (int)AppState.UnloadEmptyWaste ||
                    curSuperState == (int)AppState.UnloadFlowCells ||
                    curSuperState == (int)AppState.Idle)
                {
                    return false;
                }

                return true;
            }

            // Example: appState UnloadEmptyWaste with curSuperState CleanSetup returns true; with
            // UnloadFlowCells or Idle it returns false. The debug variant is treated the same way.
            if (appState == (int)AppState.UnloadEmptyWaste || appState == (int)AppState.UnloadEmptyWasteDebug)
            {
                if (curSuperState == (int)AppState.UnloadFlowCells || curSuperState == (int)AppState.Idle)
                {
                    return false;
                }

                return true;
            }

            // Unload flow cell states, debug or not, are past every super state except Idle.
            if (appState == (int)AppState.UnloadFlowCells || appState == (int)AppState.UnloadFlowCellsDebug)
            {
                if (curSuperState == (int)AppState.Idle)
                {
                    return false;
                }

                return true;
            }

            // The fallback compares raw ints, so it only holds where enum values rise in run
            // order. A state numerically above curSuperState counts as past it; an equal value
            // does not.
            if (appState > curSuperState)
            {
                return true;
            }

            return false;
        }

        public bool IsProcessingRunState(int appState)
        {

            // Three inclusive ranges count as part of a run: ProcessingRun through RunComplete,
            // the debug tray-present states, and UnloadEmptyWasteDebug through
            // DebugWashUnloadFlowCells1. Any other value returns false.
            if (appState >= (int)AppState.ProcessingRun && appState <= (int)AppState.RunComplete)
            {
                return true;
            }

            if (appState >= (int)AppState.DebugWashTrayPresent1 && appState <= (int)AppState.DebugSsbBathTrayPresent5)
            {
                return true;
            }

            if (appState >= (int)AppState.UnloadEmptyWasteDebug && appState <= (int)AppState.DebugWashUnloadFlowCells1)
            {
                return true;
            }

            return false;
        }

        public int GetActiveSuperState(int appState)
        {
            // Idle is the result when no branch matches, so undefined ints and states outside
            // every range map to Idle.
            int curSuperState = (int)AppState.Idle;

            // Branches are tested top to bottom. Most ranges are half-open, from a super state up
            // to the next one, so each super state owns the states numbered from itself up to the
            // next. For example, RunSetup itself maps to RunSetup because the lower bound is
            // inclusive, while ProcessingRun falls outside this range.
            if (appState >= (int)AppState.RunSetup && appState < (int)AppState.ProcessingRun)
            {
                curSuperState = (int)AppState.RunSetup;
            }
            else if (appState >= (int)AppState.LoadInstrument && appState < (int)AppState.TissueFindScanSetupAcquire)
            {
                curSuperState = (int)AppState.LoadInstrument;
            }
            else if (appState >= (int)AppState.DebugWashTrayPresent1 && appState <= (int)AppState.DebugSsbBathTrayPresent5)
            {
                // Debug tray-present states are matched by their own range but still belong to
                // LoadInstrument, the same grouping IsPastSuperState uses for them.
                curSuperState = (int)AppState.LoadInstrument;
            }
            else if (appState >= (int)AppState.TissueFindScanSetupAcquire && appState < (int)AppState.ScanAreaSelection)
            {
                curSuperState = (int)AppState.TissueFindScanSetupAcquire;
            }
            else if (appState >= (int)AppState.ScanAreaSelection && appState < (int)AppState.PreviewScan)
            {
                curSuperState = (int)AppState.ScanAreaSelection;
            }
            else if (appState >= (int)AppState.PreviewScan && appState < (int)AppState.FovSelection)
            {
                curSuperState = (int)AppState.PreviewScan;
            }
            else if (appState >= (int)AppState.FovSelection && appState < (int)AppState.Cycling)
            {
                curSuperState = (int)AppState.FovSelection;
            }
            else if (appState >= (int)AppState.Cycling && appState < (int)AppState.CleanSetup)
            {
                curSuperState = (int)AppState.Cycling;
            }
            else if ((appState >= (int)AppState.CleanSetup && appState < (int)AppState.UnloadEmptyWaste) ||
                     appState == (int)AppState.EndCleanSetup ||
                     appState == (int)AppState.DebugWashUnloadEmptyWaste ||
                     appState == (int)AppState.DebugWashUnloadFlowCells1)
            {
                // Besides its own half-open range, CleanSetup claims EndCleanSetup and the two
                // debug wash unload states, each matched by exact value.
                curSuperState = (int)AppState.CleanSetup;
            }
            else if ((appState >= (int)AppState.UnloadEmptyWaste && appState < (int)AppState.UnloadFlowCells) ||
                     appState == (int)AppState.UnloadEmptyWasteDebug)
            {
                // UnloadEmptyWasteDebug joins its non-debug counterpart here, just as the unload
                // checks in IsPastSuperState pair them.
                curSuperState = (int)AppState.UnloadEmptyWaste;
            }
            else if (appState >= (int)AppState.UnloadFlowCells && appState < (int)AppState.RunComplete)
            {
                // The upper bound excludes RunComplete. CriticalError is matched only by its exact
                // value below.
                curSuperState = (int)AppState.UnloadFlowCells;
            }
            else if (appState == (int)AppState.CriticalError)
            {
                curSuperState = (int)AppState.CriticalError;
            }

            return curSuperState;
        }

        public List<int> GetAppStatesForTrigger(int trigger)
        {
            // Starts empty, so an unlisted trigger returns an empty list. Each call builds a new
            // list that the caller may modify.
            List<int> states = new List<int>();
            switch (trigger)
            {
                case (int)AppTrigger.Version20.AppTrigger.StartScanAreaSelection:
                    // The first three cases mirror IsInvalidState: each trigger lists the single
                    // await state for which that method recommends it.
                    states = new List<int> { (int)AppState.AwaitTissueFindScanSetupAcquire };
                    break;
                case (int)AppTrigger.Version20.AppTrigger.StartFovSelection:
                    states = new List<int> { (int)AppState.AwaitPreviewScan };
                    break;
                case (int)AppTrigger.Version20.AppTrigger.StartAwaitFovSelection:
                    states = new List<int> { (int)AppState.Cycling };
                    break;
                case (int)AppTrigger.Version20.AppTrigger.UnloadInstrument:
                    // UnloadInstrument applies to the four clean-tray await states. The
                    // not-inserted and invalid removals among them are also flagged by
                    // IsInvalidState for a wrong consumable.
                    states = new List<int> {
                        (int)AppState.AwaitTrayRemoveInvalidClean,
                        (int)AppState.AwaitTrayRemoveClean,
                        (int)AppState.AwaitTrayPresentClean,
                        (int)AppState.AwaitTrayRemoveNotInsertedClean
                    };
                    break;
                case (int)AppTrigger.Version20.AppTrigger.EnterIdle:
                    // EnterIdle lists five states, including RunComplete and CriticalError, the
                    // two for which IsInvalidState recommends this trigger.
                    states = new List<int> {
                        (int)AppState.RunSetup,
                        (int)AppState.RunSetupLanding,
                        (int)AppState.ProcessingRun,
                        (int)AppState.RunComplete,
                        (int)AppState.CriticalError
                    };
                    break;
                default:
                    break;
            }

            return states;
        }

        public int GetAppStateParentForTrigger(int trigger)
        {
            // Idle is returned for any trigger not listed, matching the empty list
            // GetAppStatesForTrigger gives such a trigger.
            int appState = (int)AppState.Idle;
            switch (trigger)
            {
                case (int)AppTrigger.Version20.AppTrigger.StartScanAreaSelection:
                    // The parent is not always the super state of the listed states.
                    // StartAwaitFovSelection lists Cycling, which GetActiveSuperState files under
                    // Cycling, yet returns FovSelection here, and EnterIdle returns RunComplete.
                    appState = (int)AppState.TissueFindScanSetupAcquire;
                    break;
                case (int)AppTrigger.Version20.AppTrigger.StartFovSelection:
                    appState = (int)AppState.PreviewScan;
                    break;
                case (int)AppTrigger.Version20.AppTrigger.StartAwaitFovSelection:
                    appState = (int)AppState.FovSelection;
                    break;
                case (int)AppTrigger.Version20.AppTrigger.UnloadInstrument:
                    appState = (int)AppState.CleanSetup;
                    break;
                case (int)AppTrigger.Version20.AppTrigger.EnterIdle:
                    appState = (int)AppState.RunComplete;
                    break;
                default:
                    break;
            }

            return appState;
        }
    }
}

namespace TalviTo.SMI.Tools.Common.ServiceClients.AppState
{
    using AppState = TalviTo.SMI.Tools.Common.ServiceClients.AppState.Version21.AppState;

    /// <summary>
    /// Mirrors AppStateEnumVersion20 method for method against the Version21 AppState and
    /// AppTrigger enums. Only GetActiveSuperState differs: it adds two debug wash unload states to
    /// CleanSetup.
    /// </summary>
    public class AppStateEnumVersion21 : IAppStateEnumVersion
    {
        // Latest AppState enum

        private AppState value;
        /// <summary>
        /// Set only by IsInvalidState on a true result and never cleared, like its Version20
        /// counterpart.
        /// </summary>
        public string Error { get; set; }

        public void AppStateEnumVersion11Wrapper(AppState val)
        {
            // The only writer of the stored value that GetValue reads back; before it runs,
            // GetValue yields 0.
            value = val;
        }

        public int GetValue()
        {
            return (int)value;
        }

        public int GetValueFromString(string text)
        {
            // An unparsable string leaves e at its default, giving 0; numeric strings parse to
            // their number even when no member has it.
            AppState.TryParse(text, out AppState e);
            return (int)e;
        }

        public string GetValueString(int state)
        {
            // Undefined ints survive the cast and print as digits rather than a member name.
            AppState e = (AppState)state;
            return e.ToString();
        }

        // Set aliases for all AppStates
        public int GetIdle()
        {
            // These getters resolve against the Version21 enum, so the same name can give a
            // different int than in AppStateEnumVersion20 if the two enums number their members
            // differently.
            return (int)AppState.Idle;
        }

        public int GetCriticalError()
        {
            return (int)AppState.CriticalError;
        }

        public int GetRunSetup()
        {
            return (int)AppState.RunSetup;
        }

        public int GetRunSetupLanding()
        {
            return (int)AppState.RunSetupLanding;
        }

        public int GetProcessingRun()
        {
            return (int)AppState.ProcessingRun;
        }

        public int GetAwaitLoadBottles()
        {
            return (int)AppState.AwaitLoadBottles;
        }

        public int GetAwaitTrayPresentClean()
        {
            return (int)AppState.AwaitTrayPresentClean;
        }

        public int GetAwaitTrayRemoveNotInsertedClean()
        {
            return (int)AppState.AwaitTrayRemoveNotInsertedClean;
        }

        public int GetAwaitTrayRemoveClean()
        {
            return (int)AppState.AwaitTrayRemoveClean;
        }

        public int GetAwaitTrayRemoveInvalidClean()
        {
            return (int)AppState.AwaitTrayRemoveInvalidClean;
        }

        public int GetLoadInstrument()
        {
            return (int)AppState.LoadInstrument;
        }

        public int GetTissueFindScanSetupAcquire()
        {
            return (int)AppState.TissueFindScanSetupAcquire;
        }

        public int GetAwaitTissueFindScanSetupAcquire()
        {
            return (int)AppState.AwaitTissueFindScanSetupAcquire;
        }

        public int GetScanAreaSelection()
        {
            return (int)AppState.ScanAreaSelection;
        }

        public int GetPreviewScan()
        {
            return (int)AppState.PreviewScan;
        }

        public int GetAwaitPreviewScan()
        {
            return (int)AppState.AwaitPreviewScan;
        }

        public int GetFovSelection()
        {
            return (int)AppState.FovSelection;
        }

        public int GetAwaitFovSelection()
        {
            return (int)AppState.AwaitFovSelection;
        }

        public int GetCycling()
        {
            return (int)AppState.Cycling;
        }

        public int GetCleanSetup()
        {
            return (int)AppState.CleanSetup;
        }

        public int GetUnloadEmptyWaste()
        {
            return (int)AppState.UnloadEmptyWaste; ;
        }

        public int GetUnloadFlowCells()
        {
            return (int)AppState.UnloadFlowCells;
        }

        public int GetRunComplete()
        {
            return (int)AppState.RunComplete;
        }

        // Alias utilities
        public bool IsAutomation(int state)
        {
            // Same seven await states as Version20; anything else, including an unknown int,
            // returns false.
            bool isAuto;

            switch (state)
            {
                case (int)AppState.AwaitScanAreaSelection:
                case (int)AppState.AwaitTissueFindScanSetupAcquire:
                case (int)AppState.AwaitAutomatedScanControlHandler:
                case (int)AppState.AwaitAutIntensity:
                case (int)AppState.AwaitPreviewScan:
                case (int)AppState.AwaitFovSelection2:
                case (int)AppState.AwaitTissueFindAutofocus:
                    isAuto = true;
                    break;
                default:
                    isAuto = false;
                    break;
            }

            return isAuto;
        }

        public bool IsInvalidState(int appState, HardwareStatus hwStatus)
        {
            bool isInvalid;

            // Invalid when an automation state meets Idle hardware and has a corrective trigger,
            // when the run is complete or in critical error, or when a tray awaits a consumable.
            switch (appState)
            {
                case (int)AppState.AwaitScanAreaSelection:
                case (int)AppState.Cycling:
                case (int)AppState.AwaitAutomatedScanControlHandler:
                case (int)AppState.AwaitAutIntensity:
                case (int)AppState.AwaitPreviewScan:
                case (int)AppState.AwaitTissueFindScanSetupAcquire:
                case (int)AppState.AwaitFovSelection2:
                case (int)AppState.AwaitTissueFindAutofocus:
                    // A non-Idle hardware status makes every state in this group valid.
                    if (hwStatus == HardwareStatus.Idle)
                    {
                        // EnterIdle is a placeholder here: if no inner case replaces it, the state
                        // is judged valid.
                        AppTrigger.Version21.AppTrigger transition = AppTrigger.Version21.AppTrigger.EnterIdle;
                        switch (appState)
                        {
                            case (int)AppState.AwaitTissueFindScanSetupAcquire:
                                transition = AppTrigger.Version21.AppTrigger.StartScanAreaSelection;
                                break;
                            case (int)AppState.AwaitPreviewScan:
                                transition = AppTrigger.Version21.AppTrigger.StartFovSelection;
                                break;
                            case (int)AppState.Cycling:
                                transition = AppTrigger.Version21.AppTrigger.StartAwaitFovSelection;
                                break;
                        }
                        // Only AwaitTissueFindScanSetupAcquire, AwaitPreviewScan and Cycling reach
                        // this branch as true; the other five states in the group return false
                        // even with Idle hardware.
                        if (transition != AppTrigger.Version21.AppTrigger.EnterIdle)
                        {
                            isInvalid = true;
                            Error = $"Run state is awaiting automation, but hardware is idle. To correct this issue, click State Management tab, then select and run {transition} trigger";
                        }
                        else
                        {
                            isInvalid = false;
                        }
                    }
                    else
                    {
                        isInvalid = false;
                    }
                    break;
                case (int)AppState.RunComplete:
                    isInvalid = true;
                    // The state appears as a number because appState is an int, while the trigger
                    // appears by name.
                    Error = $"Run state is {appState}, but should be Idle. To correct, click State Management tab, then select and run {AppTrigger.Version21.AppTrigger.EnterIdle} trigger";
                    break;
                case (int)AppState.CriticalError:
                    isInvalid = true;
                    Error = $"Run state is {appState}. To correct, click State Management tab, then select and run {AppTrigger.Version21.AppTrigger.EnterIdle} trigger";
                    break;
                case (int)AppState.AwaitTrayPresentWash1:
                case (int)AppState.AwaitTrayPresentWash2:
                case (int)AppState.AwaitTrayPresentWash3:
                case (int)AppState.AwaitTrayPresentSsbBath1:
                case (int)AppState.AwaitTrayPresentSsbBath2:
                case (int)AppState.AwaitTrayPresentSsbBath3:
                case (int)AppState.AwaitTrayPresentSsbBath4:
                case (int)AppState.AwaitTrayPresentSsbBath5:
                case (int)AppState.AwaitTrayRemoveNotInsertedClean:
                case (int)AppState.AwaitTrayRemoveInvalidClean:
                    isInvalid = true;
                    // All ten tray states share this message and name no trigger.
                    Error = $"Run state is {appState}. Insert correct consumable.";
                    break;
                default:
                    isInvalid = false;
                    break;
            }

            return isInvalid;
        }

        public bool IsPastSuperState(int appState, int curSuperState)
        {
            // Same branch order as Version20: special ranges first, then the raw numeric
            // comparison. The debug tray-present states count as past only for RunSetup and
            // LoadInstrument.
            if (appState >= (int)AppState.DebugWashTrayPresent1 && appState <= (int)AppState.DebugSsbBathTrayPresent5)
            {
                if (curSuperState == (int)AppState.RunSetup || curSuperState == (int)AppState.LoadInstrument)
                {
                    return true;
                }

                return false;
            }

            // This range uses the same bounds as Version20, so whether the extra Version21 debug
            // wash states fall inside it depends on where the Version21 enum numbers them.
            if (appState >= (int)AppState.EndCleanSetup && appState <= (int)AppState.DebugWashUnloadFlowCells1)
            {
                if (curSuperState == (int)AppState.UnloadEmptyWaste ||
                    curSuperState == (int)AppState.UnloadFlowCells ||
                    curSuperState == (int)AppState.Idle)
                {
                    return false;
                }

                return true;
            }

            if (appState == (int)AppState.UnloadEmptyWaste || appState == (int)AppState.UnloadEmptyWasteDebug)
            {
                if (curSuperState == (int)AppState.UnloadFlowCells || curSuperState == (int)AppState.Idle)
                {
                    return false;
                }

                return true;
            }

            if (appState == (int)AppState.UnloadFlowCells || appState == (int)AppState.UnloadFlowCellsDebug)
            {
                if (curSuperState == (int)AppState.Idle)
                {
                    return false;
                }

                return true;
            }

            // The fallback assumes ascending enum values follow run order; a state equal to
            // curSuperState is not past it.
            if (appState > curSuperState)
            {
                return true;
            }

            return false;
        }

        public bool IsProcessingRunState(int appState)
        {

            // The three inclusive ranges here match Version20 exactly; a state outside them
            // returns false.
            if (appState >= (int)AppState.ProcessingRun && appState <= (int)AppState.RunComplete)
            {
                return true;
            }

            if (appState >= (int)AppState.DebugWashTrayPresent1 && appState <= (int)AppState.DebugSsbBathTrayPresent5)
            {
                return true;
            }

            if (appState >= (int)AppState.UnloadEmptyWasteDebug && appState <= (int)AppState.DebugWashUnloadFlowCells1)
            {
                return true;
            }

            return false;
        }

        public int GetActiveSuperState(int appState)
        {
            // Any state matching no branch, including an undefined int, resolves to Idle.
            int curSuperState = (int)AppState.Idle;

            // First match wins, and ranges run from one super state up to, but not including, the
            // next.
            if (appState >= (int)AppState.RunSetup && appState < (int)AppState.ProcessingRun)
            {
                curSuperState = (int)AppState.RunSetup;
            }
            else if (appState >= (int)AppState.LoadInstrument && appState < (int)AppState.TissueFindScanSetupAcquire)
            {
                curSuperState = (int)AppState.LoadInstrument;
            }
            else if (appState >= (int)AppState.DebugWashTrayPresent1 && appState <= (int)AppState.DebugSsbBathTrayPresent5)
            {
                curSuperState = (int)AppState.LoadInstrument;
            }
            else if (appState >= (int)AppState.TissueFindScanSetupAcquire && appState < (int)AppState.ScanAreaSelection)
            {
                curSuperState = (int)AppState.TissueFindScanSetupAcquire;
            }
            else if (appState >= (int)AppState.ScanAreaSelection && appState < (int)AppState.PreviewScan)
            {
                curSuperState = (int)AppState.ScanAreaSelection;
            }
            else if (appState >= (int)AppState.PreviewScan && appState < (int)AppState.FovSelection)
            {
                curSuperState = (int)AppState.PreviewScan;
            }
            else if (appState >= (int)AppState.FovSelection && appState < (int)AppState.Cycling)
            {
                curSuperState = (int)AppState.FovSelection;
            }
            else if (appState >= (int)AppState.Cycling && appState < (int)AppState.CleanSetup)
            {
                curSuperState = (int)AppState.Cycling;
            }
            else if ((appState >= (int)AppState.CleanSetup && appState < (int)AppState.UnloadEmptyWaste) ||
                    appState == (int)AppState.EndCleanSetup ||
                    appState == (int)AppState.DebugWashUnloadEmptyWaste ||
                    appState == (int)AppState.DebugWashUnloadFlowCells1 ||
                    appState == (int)AppState.DebugWashUnloadEmptyWaste2 ||
                    appState == (int)AppState.DebugWashUnloadFlowCells2)
            {
                // Only this version lists the two ...2 debug wash unload states here. Like the
                // other listed states, they are matched by exact value and belong to CleanSetup
                // whatever their number.
                curSuperState = (int)AppState.CleanSetup;
            }
            else if ((appState >= (int)AppState.UnloadEmptyWaste && appState < (int)AppState.UnloadFlowCells) ||
                     appState == (int)AppState.UnloadEmptyWasteDebug)
            {
                curSuperState = (int)AppState.UnloadEmptyWaste;
            }
            else if (appState >= (int)AppState.UnloadFlowCells && appState < (int)AppState.RunComplete)
            {
                curSuperState = (int)AppState.UnloadFlowCells;
            }
            else if (appState == (int)AppState.CriticalError)
            {
                curSuperState = (int)AppState.CriticalError;
            }

            return curSuperState;
        }

        public List<int> GetAppStatesForTrigger(int trigger)
        {
            // An unrecognised trigger yields this empty list. Each call returns a new list.
            List<int> states = new List<int>();
            switch (trigger)
            {
                case (int)AppTrigger.Version21.AppTrigger.StartScanAreaSelection:
                    states = new List<int> { (int)AppState.AwaitTissueFindScanSetupAcquire };
                    break;
                case (int)AppTrigger.Version21.AppTrigger.StartFovSelection:
                    states = new List<int> { (int)AppState.AwaitPreviewScan };
                    break;
                case (int)AppTrigger.Version21.AppTrigger.StartAwaitFovSelection:
                    states = new List<int> { (int)AppState.Cycling };
                    break;
                case (int)AppTrigger.Version21.AppTrigger.UnloadInstrument:
                    states = new List<int> {
                        (int)AppState.AwaitTrayRemoveInvalidClean,
                        (int)AppState.AwaitTrayRemoveClean,
                        (int)AppState.AwaitTrayPresentClean,
                        (int)AppState.AwaitTrayRemoveNotInsertedClean
                    };
                    break;
                case (int)AppTrigger.Version21.AppTrigger.EnterIdle:
                    // The five states accepted for EnterIdle include the RunComplete and
                    // CriticalError states that IsInvalidState pairs with this trigger.
                    states = new List<int> {
                        (int)AppState.RunSetup,
                        (int)AppState.RunSetupLanding,
                        (int)AppState.ProcessingRun,
                        (int)AppState.RunComplete,
                        (int)AppState.CriticalError
                    };
                    break;
                default:
                    break;
            }

            return states;
        }

        public int GetAppStateParentForTrigger(int trigger)
        {
            // A trigger not listed falls through and returns Idle.
            int appState = (int)AppState.Idle;
            switch (trigger)
            {
                case (int)AppTrigger.Version21.AppTrigger.StartScanAreaSelection:
                    appState = (int)AppState.TissueFindScanSetupAcquire;
                    break;
                case (int)AppTrigger.Version21.AppTrigger.StartFovSelection:
                    appState = (int)AppState.PreviewScan;
                    break;
                case (int)AppTrigger.Version21.AppTrigger.StartAwaitFovSelection:
                    appState = (int)AppState.FovSelection;
                    break;
                case (int)AppTrigger.Version21.AppTrigger.UnloadInstrument:
                    appState = (int)AppState.CleanSetup;
                    break;
                case (int)AppTrigger.Version21.AppTrigger.EnterIdle:
                    // EnterIdle maps to RunComplete rather than to Idle, so callers can tell it
                    // apart from an unknown trigger.
                    appState = (int)AppState.RunComplete;
                    break;
                default:
                    break;
            }

            return appState;
        }
    }

}
