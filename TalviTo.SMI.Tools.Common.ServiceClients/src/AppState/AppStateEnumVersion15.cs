/*
 * Exposes one versioned set of application states and triggers as plain integers through
 * IAppStateEnumVersion, so callers can handle state numbers without referring to the enum types.
 * The getter methods turn single named states into ints. The classification methods test an int
 * against groups of states, several of them by numeric range, so their answers depend on the
 * enum's declared order. IsInvalidState is the only method that writes shared state: it sets Error
 * whenever it returns true, and it also treats Cycling with idle hardware as a problem.
 * GetAppStatesForTrigger and GetAppStateParentForTrigger recognise the same five triggers and
 * return, for each, the states it lists and the super state paired with them.
 */
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;
using System;
using System.Collections.Generic;

namespace TalviTo.SMI.Tools.Common.ServiceClients.AppState
{
    using TalviTo.SMI.Tools.Common.ServiceClients.AppState.Version15;
    using TalviTo.SMI.Tools.Common.ServiceClients.AppTrigger.Version15;

    /// <summary>
    /// The application state enum version 15.
    /// </summary>
    public class AppStateEnumVersion15: IAppStateEnumVersion
    {
        /// <summary>
        /// Set only by AppStateEnumVersion11Wrapper and read back by GetValue. Until the wrapper is
        /// called it holds the enum's default, whose integer is 0.
        /// </summary>
        private AppState value;
        /// <summary>
        /// Filled in by IsInvalidState when it reports a problem. No method here clears it, so
        /// after a false result it still holds whatever was last written.
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// The app state enum 1_1 wrapper.
        /// </summary>
        public void AppStateEnumVersion11Wrapper(AppState val)
        {
            // Overwrites any earlier state, and GetValue then returns this state's integer.
            value = val;
        }

        /// <summary>
        /// The get value.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        public int GetValue()
        {
            // Returns the stored state's underlying integer, the same numbering that every other
            // method here compares against.
            return (int)value;
        }

        /// <summary>
        /// The get value from string.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>The <see cref="int"/>.</returns>
        public int GetValueFromString(string text)
        {
            // The Boolean result of TryParse is discarded. Null, empty or unmatched text leaves
            // result at the enum default, so the method returns 0. Matching is on member names,
            // case-sensitive by default. A numeric string such as "42" also parses, even when no
            // member has that value, and then 42 is returned.
            Enum.TryParse(text, out AppState result);
            return (int)result;
        }

        /// <summary>
        /// The get value string.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <returns>The <see cref="string"/>.</returns>
        public string GetValueString(int state)
        {
            // The cast does not check the number. An integer with no matching member prints as its
            // digits, so GetValueString(999) returns "999" unless a member has the value 999.
            return ((AppState)state).ToString();
        }

        /// <summary>
        /// GetIdle
        /// </summary>
        public int GetIdle()
        {
            // GetAppStateParentForTrigger starts from this value, so any trigger it does not
            // recognise maps to Idle.
            return (int)AppState.Idle;
        }

        /// <summary>
        /// The get critical error.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        public int GetCriticalError()
        {
            return (int)AppState.CriticalError;
        }

        /// <summary>
        /// The get run setup.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        public int GetRunSetup()
        {
            return (int)AppState.RunSetup;
        }

        /// <summary>
        /// The get run setup landing.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        public int GetRunSetupLanding()
        {
            return (int)AppState.RunSetupLanding;
        }

        /// <summary>
        /// The get processing run.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        public int GetProcessingRun()
        {
            return (int)AppState.ProcessingRun;
        }

        /// <summary>
        /// The get await load bottles.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        public int GetAwaitLoadBottles()
        {
            return (int)AppState.AwaitLoadBottles;
        }

        /// <summary>
        /// The get await tray present clean.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        public int GetAwaitTrayPresentClean()
        {
            // This getter and the next three supply the four states that GetAppStatesForTrigger
            // returns for CleanRetry.
            return (int)AppState.AwaitTrayPresentClean;
        }

        /// <summary>
        /// The get await tray remove not inserted clean.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        public int GetAwaitTrayRemoveNotInsertedClean()
        {
            return (int)AppState.AwaitTrayRemoveNotInsertedClean;
        }

        /// <summary>
        /// The get await tray remove clean.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        public int GetAwaitTrayRemoveClean()
        {
            return (int)AppState.AwaitTrayRemoveClean;
        }

        /// <summary>
        /// The get await tray remove invalid clean.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        public int GetAwaitTrayRemoveInvalidClean()
        {
            return (int)AppState.AwaitTrayRemoveInvalidClean;
        }

        /// <summary>
        /// The get load instrument.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        public int GetLoadInstrument()
        {
            return (int)AppState.LoadInstrument;
        }

        /// <summary>
        /// The get tissue find scan setup.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        public int GetTissueFindScanSetupAcquire()
        {
            return (int)AppState.TissueFindScanSetupAcquire;
        }

        /// <summary>
        /// The get awaiting tissue find scan setup acquire.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        public int GetAwaitTissueFindScanSetupAcquire()
        {
            // This is the single state that GetAppStatesForTrigger lists for StartPreviewScan.
            return (int)AppState.AwaitingTissueFindScanSetupAcquire;
        }

        /// <summary>
        /// The get scan area selection.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        public int GetScanAreaSelection()
        {
            return (int)AppState.ScanAreaSelection;
        }

        /// <summary>
        /// The get preview scan.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        public int GetPreviewScan()
        {
            return (int)AppState.PreviewScan;
        }

        /// <summary>
        /// The get awaiting preview scan.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        public int GetAwaitPreviewScan()
        {
            // This is the single state that GetAppStatesForTrigger lists for StartFovSelection.
            return (int)AppState.AwaitingPreviewScan;
        }

        /// <summary>
        /// The get fov selection.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        public int GetFovSelection()
        {
            return (int)AppState.FovSelection;
        }

        /// <summary>
        /// The get awaiting fov selection.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        public int GetAwaitFovSelection()
        {
            // This is the single state that GetAppStatesForTrigger lists for StartCycling.
            return (int)AppState.AwaitingFovSelection;
        }

        /// <summary>
        /// The get cycling.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        public int GetCycling()
        {
            return (int)AppState.Cycling;
        }

        /// <summary>
        /// The get clean setup.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        public int GetCleanSetup()
        {
            return (int)AppState.CleanSetup;
        }

        /// <summary>
        /// GetUnloadEmptyWaste
        /// </summary>
        public int GetUnloadEmptyWaste()
        {
            return (int)AppState.UnloadEmptyWaste;
        }

        /// <summary>
        /// GetUnloadFlowCells
        /// </summary>
        public int GetUnloadFlowCells()
        {
            return (int)AppState.UnloadFlowCells;
        }

        /// <summary>
        /// The get run complete.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        public int GetRunComplete()
        {
            return (int)AppState.RunComplete;
        }

        /// <summary>
        /// The is automation.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        public bool IsAutomation(int state)
        {
            bool result;

            // Tests membership in a fixed set of seven members, and any other integer returns
            // false. Cycling is not among them, although IsInvalidState checks it in its first
            // group.
            switch (state)
            {
                case (int)AppState.AwaitFovSelection:
                case (int)AppState.AwaitingTissueFindScanSetupAcquire:
                case (int)AppState.AwaitingPreviewScan:
                case (int)AppState.AwaitCycling:
                case (int)AppState.CleanBegin:
                case (int)AppState.AwaitUnloadFlowCells:
                case (int)AppState.AwaitLoadInstrument:
                    result = true;
                    break;

                default:
                    result = false;
                    break;
            }

            return result;
        }

        /// <summary>
        /// IsInvalidState
        /// </summary>
        public bool IsInvalidState(int appState, HardwareStatus hwStatus)
        {
            bool isInvalid = false;
            // The switch has four outcomes. Waiting states and Cycling are invalid only when the
            // hardware is Idle and a recovery trigger is known. RunComplete and CriticalError are
            // invalid whatever the hardware reports. A group of tray, bottle and clean states is
            // invalid as well. Every other value is valid.
            switch (appState)
            {
                case (int)AppState.AwaitFovSelection:
                case (int)AppState.AwaitingTissueFindScanSetupAcquire:
                case (int)AppState.AwaitingPreviewScan:
                case (int)AppState.Cycling:
                case (int)AppState.AwaitCycling:
                case (int)AppState.CleanBegin:
                case (int)AppState.AwaitUnloadFlowCells:
                case (int)AppState.AwaitLoadInstrument:
                    // When hwStatus is anything but Idle, all eight states in this group pass,
                    // because the case reaches break with isInvalid still false.
                    if (hwStatus == HardwareStatus.Idle)
                    {
                        // EnterIdle serves as the "no recovery trigger" marker. It is replaced
                        // only for the three states tested below, and if it is left unchanged the
                        // state passes even though the hardware is Idle.
                        AppTrigger trigger = AppTrigger.EnterIdle;
                        // With hwStatus Idle, Cycling sets trigger to StartAwaitFovSelection and
                        // AwaitingPreviewScan sets it to StartFovSelection, so both return true.
                        // AwaitCycling with hwStatus Idle keeps EnterIdle and returns false.
                        if (appState == (int)AppState.AwaitingTissueFindScanSetupAcquire)
                            trigger = AppTrigger.StartScanAreaSelection;
                        else if (appState == (int)AppState.AwaitingPreviewScan)
                            trigger = AppTrigger.StartFovSelection;
                        else if (appState == (int)AppState.Cycling)
                            trigger = AppTrigger.StartAwaitFovSelection;

                        if (trigger != AppTrigger.EnterIdle)
                        {
                            isInvalid = true;
                            // The trigger is an enum, so the message shows its member name, which
                            // the user then picks from the State Management tab.
                            Error = $"Run state is awaiting automation, but hardware is idle. To correct this issue, click State Management tab, then select and run {trigger} trigger";
                        }
                    }

                    break;
                // RunComplete is reported whatever hwStatus is. Because appState is an int, the
                // message shows the state's number, not its name.
                case (int)AppState.RunComplete:
                    isInvalid = true;
                    Error = $"Run state is {appState}, but should be Idle. To correct, click State Management tab, then select and run {AppTrigger.EnterIdle} trigger";
                    break;
                // CriticalError gets a shorter message but points to the same EnterIdle trigger.
                case (int)AppState.CriticalError:
                    isInvalid = true;
                    Error = $"Run state is {appState}. To correct, click State Management tab, then select and run {AppTrigger.EnterIdle} trigger";
                    break;
                // These ten tray, bottle and clean states are invalid regardless of hwStatus, and
                // all share one consumable message.
                case (int)AppState.AwaitTrayRemove:
                case (int)AppState.LoadBottles:
                case (int)AppState.AwaitTrayPresent:
                case (int)AppState.AwaitCleanTrayRemove:
                case (int)AppState.AwaitCleanBottlesRemove:
                case (int)AppState.AwaitCleanBottlesLoad:
                case (int)AppState.CleanRinse:
                case (int)AppState.AwaitTrayRemoveInvalidClean:
                case (int)AppState.AwaitTrayRemoveNotInsertedClean:
                case (int)AppState.AwaitCleanTrayPresent:
                    isInvalid = true;
                    Error = $"Run state is {appState}. Insert correct consumable.";
                    break;
                default:
                    // Error is not touched here, so its text is meaningful only after a true
                    // result.
                    isInvalid = false;
                    break;
            }

            return isInvalid;
        }

        /// <summary>
        /// IsPastSuperState
        /// </summary>
        public bool IsPastSuperState(int appState, int curSuperState)
        {
            bool ret = false;

            // Values from LoginScreen through ErrorScreen, both ends included, skip the numeric
            // comparison. They count as past only the RunSetup and LoadInstrument super states, in
            // line with GetActiveSuperState placing this range under LoadInstrument.
            if (appState >= (int)AppState.LoginScreen && appState <= (int)AppState.ErrorScreen)
            {
                if (curSuperState == (int)AppState.RunSetup ||
                    curSuperState == (int)AppState.LoadInstrument)
                    return true;
                else
                    return false;
            }

            // Otherwise "past" means a strictly larger integer, which relies on the enum giving
            // later states larger values. An appState equal to curSuperState gives false.
            if (appState > curSuperState)
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// IsProcessingRunState
        /// </summary>
        public bool IsProcessingRunState(int appState)
        {
            bool ret = false;

            // Both bounds are inclusive, so ProcessingRun and RunComplete themselves count. The
            // login-to-error range counts as a run state too.
            if (appState >= (int)AppState.ProcessingRun && appState <= (int)AppState.RunComplete)
            {
                ret = true;
            }
            else if (appState >= (int)AppState.LoginScreen && appState <= (int)AppState.ErrorScreen)
            {
                ret = true;
            }

            return ret;

        }

        /// <summary>
        /// GetActiveSuperState
        /// </summary>
        public int GetActiveSuperState(int appState)
        {
            // Idle is returned for any value that none of the branches below matches.
            int activeSuperState = (int)AppState.Idle;

            // Each range runs from one super state up to, but not including, the next. The first
            // branch that matches wins, so the order of these checks decides the answer wherever
            // two ranges could overlap.
            if (appState >= (int)AppState.RunSetup && appState < (int)AppState.ProcessingRun)
            {
                activeSuperState = (int)AppState.RunSetup;
            }
            else if (appState >= (int)AppState.LoadInstrument && appState < (int)AppState.TissueFindScanSetupAcquire)
            {
                activeSuperState = (int)AppState.LoadInstrument;
            }
            else if (appState >= (int)AppState.LoginScreen && appState <= (int)AppState.ErrorScreen)
            {
                // The login-to-error screens are assigned to the LoadInstrument super state, which
                // IsPastSuperState also assumes.
                activeSuperState = (int)AppState.LoadInstrument;
            }
            else if (appState >= (int)AppState.TissueFindScanSetupAcquire && appState < (int)AppState.ScanAreaSelection)
            {
                activeSuperState = (int)AppState.TissueFindScanSetupAcquire;
            }
            else if (appState >= (int)AppState.ScanAreaSelection && appState < (int)AppState.PreviewScan)
            {
                activeSuperState = (int)AppState.ScanAreaSelection;
            }
            else if (appState >= (int)AppState.PreviewScan && appState < (int)AppState.FovSelection)
            {
                activeSuperState = (int)AppState.PreviewScan;
            }
            else if (appState >= (int)AppState.FovSelection && appState < (int)AppState.Cycling)
            {
                activeSuperState = (int)AppState.FovSelection;
            }
            else if (appState >= (int)AppState.Cycling && appState < (int)AppState.CleanSetup)
            {
                activeSuperState = (int)AppState.Cycling;
            }
            else if (appState >= (int)AppState.CleanSetup && appState < (int)AppState.UnloadEmptyWaste)
            {
                activeSuperState = (int)AppState.CleanSetup;
            }
            else if (appState >= (int)AppState.UnloadEmptyWaste && appState < (int)AppState.UnloadFlowCells)
            {
                activeSuperState = (int)AppState.UnloadEmptyWaste;
            }
            else if (appState >= (int)AppState.UnloadFlowCells && appState < (int)AppState.RunComplete)
            {
                // The upper bound is exclusive, so RunComplete itself is not placed under
                // UnloadFlowCells.
                activeSuperState = (int)AppState.UnloadFlowCells;
            }
            else if (appState == (int)AppState.CriticalError)
            {
                // CriticalError is matched as a single value, not as a range.
                activeSuperState = (int)AppState.CriticalError;
            }

            return activeSuperState;
        }

        /// <summary>
        /// GetAppStatesForTrigger
        /// </summary>
        public List<int> GetAppStatesForTrigger(int trigger)
        {
            // A trigger that no branch names returns this empty list, never null.
            List<int> states = new List<int>();

            if (trigger == (int)AppTrigger.StartPreviewScan)
            {
                states = new List<int>
                {
                    GetAwaitTissueFindScanSetupAcquire(),
                };
            }
            else if (trigger == (int)AppTrigger.StartFovSelection)
            {
                states = new List<int>
                {
                    GetAwaitPreviewScan(),
                };
            }
            else if (trigger == (int)AppTrigger.StartCycling)
            {
                states = new List<int>
                {
                    GetAwaitFovSelection(),
                };
            }

            else if (trigger == (int)AppTrigger.CleanRetry)
            {
                // CleanRetry is the only trigger offered from several clean-related waiting
                // states. The scan triggers above list one state each.
                states = new List<int>
                {
                    GetAwaitTrayRemoveInvalidClean(),
                    GetAwaitTrayRemoveClean(),
                    GetAwaitTrayPresentClean(),
                    GetAwaitTrayRemoveNotInsertedClean(),
                };
            }
                
            else if (trigger == (int)AppTrigger.EnterIdle)
            {
                // EnterIdle, the trigger IsInvalidState recommends for RunComplete and
                // CriticalError, is listed for both of those states along with the setup and
                // processing states.
                states = new List<int>
                {
                    GetRunSetup(), 
                    GetRunSetupLanding(),
                    GetProcessingRun(),
                    GetRunComplete(),
                    GetCriticalError()
                };
            }

            // Each call builds a new list, so a caller can change the result without affecting
            // later calls.
            return states;
        }

        /// <summary>
        /// GetAppStateParentForTrigger
        /// </summary>
        public int GetAppStateParentForTrigger(int trigger)
        {
            // Pairs with GetAppStatesForTrigger: for each trigger that method knows, this returns
            // the super state paired with the listed states. For example, StartFovSelection pairs
            // AwaitingPreviewScan with PreviewScan.
            int parentState = GetIdle();

            if (trigger == (int)AppTrigger.StartPreviewScan)
            {
                parentState = GetTissueFindScanSetupAcquire();
            }
            else if (trigger == (int)AppTrigger.StartFovSelection)
            {
                parentState = GetPreviewScan();
            }
            else if (trigger == (int)AppTrigger.StartCycling)
            {
                parentState = GetFovSelection();
            }
            else if (trigger == (int)AppTrigger.CleanRetry)
            {
                parentState = GetCleanSetup();
            }
            else if (trigger == (int)AppTrigger.EnterIdle)
            {
                // EnterIdle's parent is RunComplete, even though its state list also holds setup,
                // processing and error states.
                parentState = GetRunComplete();
            }

            return parentState;
        }

    }
}
