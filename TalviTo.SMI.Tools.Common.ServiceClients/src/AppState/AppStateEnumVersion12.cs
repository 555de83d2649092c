/*
 * Presents the Version12 AppState enum through the integer-based IAppStateEnumVersion interface,
 * exchanging every state as a plain int. The Get* accessors expose the numeric values of single
 * members, and the classification, range and super-state methods compare incoming ints against
 * them, so results rely on the numeric order of the Version12 members. Only IsInvalidState writes
 * the Error property. The trigger methods map Version12 AppTrigger values to their states and a
 * parent state, and the value field is set only by the method named AppStateEnumVersion11Wrapper,
 * which here takes a Version12.AppState, and read by GetValue.
 */
using System;
using System.Collections.Generic;
using TalviTo.SMI.Tools.Common.ServiceClients.AppTrigger;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;

namespace TalviTo.SMI.Tools.Common.ServiceClients.AppState
{
    public class AppStateEnumVersion12 : IAppStateEnumVersion
    {
        /// <summary>
        /// Stays at the enum default, read as 0 by GetValue, until AppStateEnumVersion11Wrapper
        /// stores a state.
        /// </summary>
        private Version12.AppState value;
        /// <summary>
        /// Filled only when IsInvalidState returns true; a later call that returns false leaves the
        /// previous message in place.
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// The only writer of the value field in this class.
        /// </summary>
        public void AppStateEnumVersion11Wrapper(Version12.AppState val)
        {
            this.value = val;
        }

        public int GetValue()
        {
            return (int)value;
        }

        public string GetValueString(int state)
        {
            // The int is cast without a range check; for an undefined value ToString returns the
            // number as digits rather than a member name.
            return ((Version12.AppState)state).ToString();
        }

        public int GetValueFromString(string text)
        {
            Version12.AppState res;
            // The bool from TryParse is discarded, so unmatched text gives the enum default and
            // the method returns 0. Names are matched case-sensitively, and numeric text parses to
            // that number even if no member defines it.
            Enum.TryParse(text, out res);
            return (int)res;
        }


        /// <summary>
        /// Every Get* accessor below returns the int value of one Version12 member;
        /// IsProcessingRunState and GetActiveSuperState build their ranges from these.
        /// </summary>
        public int GetIdle()
        {
            return ((int)Version12.AppState.Idle);          
        }

        public int GetCriticalError()
        {
            return ((int)Version12.AppState.CriticalError);
        }

        public int GetRunSetup()
        {
            return ((int)Version12.AppState.RunSetup);
        }
        public int GetRunSetupLanding()
        {
            return ((int)Version12.AppState.RunSetupLanding);
        }
        public int GetProcessingRun()
        {
            return ((int)Version12.AppState.ProcessingRun);
        }
        public int GetAwaitLoadBottles()
        {
            return ((int)Version12.AppState.AwaitLoadBottles);
        }
        public int GetAwaitTrayPresentClean()
        {
            return ((int)Version12.AppState.AwaitTrayPresentClean);
        }

        public int GetAwaitTrayRemoveNotInsertedClean()
        {
            return ((int)Version12.AppState.AwaitTrayRemoveNotInsertedClean);
        }

        public int GetAwaitTrayRemoveClean()
        {
            return ((int)Version12.AppState.AwaitTrayRemoveClean);
        }

        public int GetAwaitTrayRemoveInvalidClean()
        {
            return ((int)Version12.AppState.AwaitTrayRemoveInvalidClean);
        }

        public int GetLoadInstrument()
        {
            return ((int)Version12.AppState.LoadInstrument);
        }
        public int GetTissueFindScanSetupAcquire()
        {
            return ((int)Version12.AppState.TissueFindScanSetupAcquire);
        }
        public int GetAwaitTissueFindScanSetupAcquire()
        {
            return ((int)Version12.AppState.AwaitTissueFindScanSetupAcquire);
        }
        public int GetScanAreaSelection()
        {
            return ((int)Version12.AppState.ScanAreaSelection);
        }
        public int GetPreviewScan()
        {
            return ((int)Version12.AppState.PreviewScan);
        }
        public int GetAwaitPreviewScan()
        {
            return ((int)Version12.AppState.AwaitPreviewScan);
        }
        public int GetFovSelection()
        {
            return ((int)Version12.AppState.FovSelection);
        }
        public int GetAwaitFovSelection()
        {
            return ((int)Version12.AppState.AwaitFovSelection);
        }
        public int GetCycling()
        {
            return ((int)Version12.AppState.Cycling);
        }
        public int GetCleanSetup()
        {
            return ((int)Version12.AppState.CleanSetup);
        }
        public int GetUnloadEmptyWaste()
        {
            return ((int)Version12.AppState.UnloadEmptyWaste);
        }
        public int GetUnloadFlowCells()
        {
            return ((int)Version12.AppState.UnloadFlowCells);
        }
        public int GetRunComplete()
        {
            return ((int)Version12.AppState.RunComplete);
        }

        /// <summary>
        /// whether the appState is in automation
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public bool IsAutomation(int state)
        {
            // Seven awaiting states are reported as automation; anything else, including
            // out-of-range ints, returns false through the default branch.
            bool res = false; 
            switch (state)
            {
                case (int)Version12.AppState.AwaitLoadInstrumentAutomation:
                    res = true;
                    break;
                case (int)Version12.AppState.AwaitLoadBottlesAutomation:
                    res = true;
                    break;
                case (int)Version12.AppState.AwaitTissueFindScanSetupAcquire:
                    res = true;
                    break;
                case (int)Version12.AppState.AwaitPreviewScan:
                    res = true;
                    break;
                case (int)Version12.AppState.AwaitCycling:
                    res = true;
                    break;
                case (int)Version12.AppState.AwaitCleanSetupAutomation:
                    res = true;
                    break;
                case (int)Version12.AppState.AwaitUnloadEmptyWasteAutomation:
                    res = true;
                    break;
                default:
                    res = false;
                    break;

            }
            return res;
        }

        public bool IsInvalidState(int appState, HardwareStatus hwStatus)
        {
            // Flags three groups: automation-await states only when hardware is idle, RunComplete
            // and CriticalError always, and tray or flush-cycle waits always, asking for the
            // correct consumable.
            bool res = false; 
            switch (appState)
            {

                case (int)Version12.AppState.AwaitLoadInstrumentAutomation:
                case (int)Version12.AppState.AwaitLoadBottlesAutomation:
                case (int)Version12.AppState.AwaitTissueFindScanSetupAcquire:
                case (int)Version12.AppState.AwaitPreviewScan:
                case (int)Version12.AppState.AwaitCycling:
                case (int)Version12.AppState.AwaitCleanSetupAutomation:
                case (int)Version12.AppState.AwaitUnloadEmptyWasteAutomation:
                    // With hardware in any status other than Idle, these states are accepted and
                    // Error is left untouched.
                    if (hwStatus == HardwareStatus.Idle)
                    {
                        // EnterIdle serves as the "no recovery trigger" marker; only the two inner
                        // cases overwrite it.
                        AppTrigger.Version12.AppTrigger resTrigger = AppTrigger.Version12.AppTrigger.EnterIdle;
                        switch (appState)
                        {
                            case (int)Version12.AppState.AwaitTissueFindScanSetupAcquire:
                                resTrigger = AppTrigger.Version12.AppTrigger.StartScanAreaSelection;
                                break;
                            case (int)Version12.AppState.AwaitPreviewScan:
                                resTrigger = AppTrigger.Version12.AppTrigger.StartFovSelection;
                                break;
                        }
                        // Only AwaitTissueFindScanSetupAcquire and AwaitPreviewScan pass here, so
                        // the other five automation states return false even with idle hardware.
                        // Example: AwaitTissueFindScanSetupAcquire with HardwareStatus.Idle picks
                        // StartScanAreaSelection, returns true and puts that trigger name in
                        // Error.
                        if (resTrigger != AppTrigger.Version12.AppTrigger.EnterIdle)
                        {
                            res = true;
                            Error = $"Run state is awaiting automation, but hardware is idle. To correct this issue, click State Management tab, then select and run {resTrigger.ToString()} trigger";
                        }
                    }
                    break;
                // RunComplete is always flagged, pointing to EnterIdle as the recovery trigger.
                case (int)Version12.AppState.RunComplete:
                    res = true;
                    // appState is an int here, so the message carries the state's number rather
                    // than its name.
                    Error = $"Run state is {appState.ToString()}, but should be Idle. To correct, click State Management tab, then select and run {AppTrigger.Version12.AppTrigger.EnterIdle} trigger";
                    break;
                case (int)Version12.AppState.CriticalError:
                    res = true;
                    Error = $"Run state is {appState.ToString()}. To correct, click State Management tab, then select and run {AppTrigger.Version12.AppTrigger.EnterIdle} trigger";
                    break;
                // These tray and flush-cycle waits are flagged independent of hwStatus.
                case (int)Version12.AppState.AwaitTrayRemoveInvalidClean:
                case (int)Version12.AppState.AwaitFlushCycleRemoveTray:
                case (int)Version12.AppState.AwaitFlushCycleTrayNotInserted:
                case (int)Version12.AppState.AwaitTrayRemoveNotInsertedClean:
                case (int)Version12.AppState.AwaitFlushCycleAcceptTray:
                case (int)Version12.AppState.AwaitFlushCycleAcceptFlush:
                case (int)Version12.AppState.AwaitFlushCycleInvalidTray:
                    res = true;
                    Error = $"Run state is {appState.ToString()}. Insert correct consumable.";
                    break;
                default:
                    res = false;
                    break;
            }

            return res;
        }


        /// <summary>
        /// A plain numeric comparison: a higher Version12 value counts as past, an equal one does
        /// not, so it holds only while later stages carry larger values.
        /// </summary>
        public bool IsPastSuperState(int appState, int curSuperState)
        {
            bool res = false; 
            if (appState > curSuperState)
            {
                res = true;
            }
    
            return res;
        }
        public bool IsProcessingRunState(int appState)
        {
            bool res = false; 
            // Inclusive on both ends, so ProcessingRun, RunComplete and every value between them
            // return true.
            if (appState >= GetProcessingRun() && appState <= GetRunComplete())
            {
                res = true;
            }
  
            return res;
        }

        /// <summary>
        /// Returns the starting state of the band containing appState, where each band spans from
        /// one super-state value up to, but excluding, the next.
        /// </summary>
        public int GetActiveSuperState(int appState)
        {
            // Kept when no band matches and appState is not CriticalError.
            int newState = 3;  //Idle

            // The first matching band wins. Example: a value at least GetFovSelection() and below
            // GetCycling() returns GetFovSelection(); GetCycling() itself lands in the following
            // band.
            if (appState >= GetRunSetup()
                && appState < GetProcessingRun())
            {
                // This band stops below ProcessingRun and the next begins at LoadInstrument, so
                // values in neither interval get the default.
                newState = GetRunSetup(); 
            }
            else if (appState >= GetLoadInstrument()
                && appState < GetTissueFindScanSetupAcquire())
            {
                newState = GetLoadInstrument();
            }
            else if (appState >= GetTissueFindScanSetupAcquire()
                && appState < GetScanAreaSelection())
            {
                newState = GetTissueFindScanSetupAcquire();
            }
            else if (appState >= GetScanAreaSelection()
                && appState < GetPreviewScan())
            {
                newState = GetScanAreaSelection();
            }
            else if (appState >= GetPreviewScan()
                && appState < GetFovSelection())
            {
                newState = GetPreviewScan();
            }
            else if (appState >= GetFovSelection()
                && appState < GetCycling())
            {
                newState = GetFovSelection();
            }
            else if (appState >= GetCycling()
                && appState < GetCleanSetup())
            {
                newState = GetCycling();
            }
            else if (appState >= GetCleanSetup()
                && appState < GetUnloadEmptyWaste())
            {
                newState = GetCleanSetup();
            }

            else if (appState >= GetUnloadEmptyWaste()
                && appState < GetUnloadFlowCells())
            {
                newState = GetUnloadEmptyWaste();
            }
            else if (appState >= GetUnloadFlowCells()
                && appState < GetRunComplete())
            {
                // The exclusive upper bound keeps RunComplete itself out of this band.
                newState = GetUnloadFlowCells();
            }
            else if (appState == GetCriticalError())
            {
                // Evaluated after all bands, so CriticalError reaches it only if its value falls
                // outside them.
                newState = GetCriticalError();
            }
            return newState;
        }

        /// <summary>
        /// Returns a fresh list on every call; an unrecognised trigger gives an empty list, never
        /// null.
        /// </summary>
        public List<int> GetAppStatesForTrigger(int trigger)
        {
            List<int> res = new List<int>();

            // Triggers are matched by their Version12 AppTrigger numbers.
            if (trigger == (int)AppTrigger.Version12.AppTrigger.StartScanAreaSelection)
            {
                res = new List<int>() { GetAwaitTissueFindScanSetupAcquire() };
            }
            else if (trigger == (int)AppTrigger.Version12.AppTrigger.StartFovSelection)
            {
                res = new List<int>() { GetAwaitPreviewScan() };
            }
            else if (trigger == (int)AppTrigger.Version12.AppTrigger.StartAwaitFovSelection)
            {
                res = new List<int>() { GetCycling() };
            }
            else if (trigger == (int)AppTrigger.Version12.AppTrigger.StartValidateTrayTypeClean)
            {
                // Four clean-tray waiting states belong to StartValidateTrayTypeClean.
                res = new List<int>() { GetAwaitTrayRemoveInvalidClean(),
                    GetAwaitTrayRemoveClean(),
                    GetAwaitTrayPresentClean(),
                    GetAwaitTrayRemoveNotInsertedClean()};
            }
            else if (trigger == (int)AppTrigger.Version12.AppTrigger.EnterIdle)
            {
                // EnterIdle lists five states: both setup states, ProcessingRun, RunComplete and
                // CriticalError.
                res = new List<int>() { GetRunSetup(),
                    GetRunSetupLanding(),
                    GetProcessingRun(),
                    GetRunComplete(),
                    GetCriticalError()};
            }
            return res;
        }
        /// <summary>
        /// Mirrors the trigger cases of GetAppStatesForTrigger with a single parent state;
        /// unrecognised triggers fall back to Idle.
        /// </summary>
        public int GetAppStateParentForTrigger(int trigger)
        {

            var parent = GetIdle();

            if (trigger == (int)AppTrigger.Version12.AppTrigger.StartScanAreaSelection)
            {
                parent = GetTissueFindScanSetupAcquire();
            }
            else if (trigger == (int)AppTrigger.Version12.AppTrigger.StartFovSelection)
            {
                parent = GetPreviewScan();
            }
            else if (trigger == (int)AppTrigger.Version12.AppTrigger.StartAwaitFovSelection)
            {
                parent = GetFovSelection();
            }
            else if (trigger == (int)AppTrigger.Version12.AppTrigger.StartValidateTrayTypeClean)
            {
                parent = GetCleanSetup();
            }
            else if (trigger == (int)AppTrigger.Version12.AppTrigger.EnterIdle)
            {
                // EnterIdle maps to RunComplete as parent, although its state list also includes
                // setup and error states.
                parent = GetRunComplete();
            }
            return parent; 
        }
    }
}
