/*
 * Wraps the Version11 AppState enum behind the integer-based IAppStateEnumVersion interface, so
 * every state goes in and comes out as a plain int. The Get* accessors return the numeric value of
 * single enum members, and the classification and super-state methods compare incoming ints
 * against those values, so their answers depend on the numeric order of the Version11 members.
 * IsInvalidState is the only method that writes the Error property. The trigger methods turn
 * Version11 AppTrigger values into the states they are tied to and a parent state, and the stored
 * value field is set only through AppStateEnumVersion11Wrapper and read by GetValue.
 */
using System;
using System.Collections.Generic;
using TalviTo.SMI.Tools.Common.ServiceClients.AppTrigger;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;

namespace TalviTo.SMI.Tools.Common.ServiceClients.AppState
{
    public class AppStateEnumVersion11 : IAppStateEnumVersion
    {
        /// <summary>
        /// Holds the wrapped state; until AppStateEnumVersion11Wrapper is called it keeps the enum
        /// default, so GetValue returns 0.
        /// </summary>
        private Version11.AppState value;
        /// <summary>
        /// Message written by IsInvalidState, assigned only when that method returns true, so text
        /// from an earlier call stays in place after a later call returns false.
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// Sets the state that GetValue reports; no other member of this class writes the field.
        /// </summary>
        public void AppStateEnumVersion11Wrapper(Version11.AppState val)
        {
            this.value = val;
        }

        public int GetValue()
        {
            return (int)value;
        }

        public string GetValueString(int state)
        {
            // Any int is accepted: a value with no matching Version11 member is not rejected, and
            // the enum's ToString then yields the number as digits instead of a member name.
            return ((Version11.AppState)state).ToString();
        }

        public int GetValueFromString(string text)
        {
            Version11.AppState res;
            // The TryParse result is ignored; text that matches no member leaves res at the enum
            // default, so the method returns 0 instead of failing. Matching is case-sensitive with
            // this overload, and numeric text such as "7" parses to 7 even if no member has that
            // value.
            Enum.TryParse(text, out res);
            return (int)res;
        }


        /// <summary>
        /// Each Get* accessor below returns the int value of one Version11 member; the range checks
        /// in IsProcessingRunState and GetActiveSuperState are built from these values.
        /// </summary>
        public int GetIdle()
        {
            return ((int)Version11.AppState.Idle);          
        }

        public int GetCriticalError()
        {
            return ((int)Version11.AppState.CriticalError);
        }

        public int GetRunSetup()
        {
            return ((int)Version11.AppState.RunSetup);
        }
        public int GetRunSetupLanding()
        {
            return ((int)Version11.AppState.RunSetupLanding);
        }
        public int GetProcessingRun()
        {
            return ((int)Version11.AppState.ProcessingRun);
        }
        public int GetAwaitLoadBottles()
        {
            return ((int)Version11.AppState.AwaitLoadBottles);
        }
        public int GetAwaitTrayPresentClean()
        {
            return ((int)Version11.AppState.AwaitTrayPresentClean);
        }

        public int GetAwaitTrayRemoveNotInsertedClean()
        {
            return ((int)Version11.AppState.AwaitTrayRemoveNotInsertedClean);
        }

        public int GetAwaitTrayRemoveClean()
        {
            return ((int)Version11.AppState.AwaitTrayRemoveClean);
        }

        public int GetAwaitTrayRemoveInvalidClean()
        {
            return ((int)Version11.AppState.AwaitTrayRemoveInvalidClean);
        }

        public int GetLoadInstrument()
        {
            return ((int)Version11.AppState.LoadInstrument);
        }
        public int GetTissueFindScanSetupAcquire()
        {
            return ((int)Version11.AppState.TissueFindScanSetupAcquire);
        }
        public int GetAwaitTissueFindScanSetupAcquire()
        {
            return ((int)Version11.AppState.AwaitTissueFindScanSetupAcquire);
        }
        public int GetScanAreaSelection()
        {
            return ((int)Version11.AppState.ScanAreaSelection);
        }
        public int GetPreviewScan()
        {
            return ((int)Version11.AppState.PreviewScan);
        }
        public int GetAwaitPreviewScan()
        {
            return ((int)Version11.AppState.AwaitPreviewScan);
        }
        public int GetFovSelection()
        {
            return ((int)Version11.AppState.FovSelection);
        }
        public int GetAwaitFovSelection()
        {
            return ((int)Version11.AppState.AwaitFovSelection);
        }
        public int GetCycling()
        {
            return ((int)Version11.AppState.Cycling);
        }
        public int GetCleanSetup()
        {
            return ((int)Version11.AppState.CleanSetup);
        }
        public int GetUnloadEmptyWaste()
        {
            return ((int)Version11.AppState.UnloadEmptyWaste);
        }
        public int GetUnloadFlowCells()
        {
            return ((int)Version11.AppState.UnloadFlowCells);
        }
        public int GetRunComplete()
        {
            return ((int)Version11.AppState.RunComplete);
        }

        /// <summary>
        /// whether the appState is in automation
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public bool IsAutomation(int state)
        {
            // Seven awaiting states count as automation; every other value, including ints outside
            // the enum, reaches the default branch and returns false.
            bool res = false; 
            switch (state)
            {
                case (int)Version11.AppState.AwaitLoadInstrumentAutomation:
                    res = true;
                    break;
                case (int)Version11.AppState.AwaitLoadBottlesAutomation:
                    res = true;
                    break;
                case (int)Version11.AppState.AwaitTissueFindScanSetupAcquire:
                    res = true;
                    break;
                case (int)Version11.AppState.AwaitPreviewScan:
                    res = true;
                    break;
                case (int)Version11.AppState.AwaitCycling:
                    res = true;
                    break;
                case (int)Version11.AppState.AwaitCleanSetupAutomation:
                    res = true;
                    break;
                case (int)Version11.AppState.AwaitUnloadEmptyWasteAutomation:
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
            // Three groups are checked: automation-await states, flagged only together with idle
            // hardware; RunComplete and CriticalError, always flagged; and tray or flush-cycle
            // states, always flagged with a request for the correct consumable.
            bool res = false; 
            switch (appState)
            {

                case (int)Version11.AppState.AwaitLoadInstrumentAutomation:
                case (int)Version11.AppState.AwaitLoadBottlesAutomation:
                case (int)Version11.AppState.AwaitTissueFindScanSetupAcquire:
                case (int)Version11.AppState.AwaitPreviewScan:
                case (int)Version11.AppState.AwaitCycling:
                case (int)Version11.AppState.AwaitCleanSetupAutomation:
                case (int)Version11.AppState.AwaitUnloadEmptyWasteAutomation:
                    // When the hardware is not Idle, an automation-await state is treated as valid
                    // and the method returns false without touching Error.
                    if (hwStatus == HardwareStatus.Idle)
                    {
                        // EnterIdle acts here as the marker for "no recovery trigger found"; only
                        // the two inner cases replace it.
                        AppTrigger.Version11.AppTrigger resTrigger = AppTrigger.Version11.AppTrigger.EnterIdle;
                        switch (appState)
                        {
                            case (int)Version11.AppState.AwaitTissueFindScanSetupAcquire:
                                resTrigger = AppTrigger.Version11.AppTrigger.StartScanAreaSelection;
                                break;
                            case (int)Version11.AppState.AwaitPreviewScan:
                                resTrigger = AppTrigger.Version11.AppTrigger.StartFovSelection;
                                break;
                        }
                        // Only AwaitTissueFindScanSetupAcquire and AwaitPreviewScan get past this
                        // check, so the other five automation states return false even with idle
                        // hardware. Example: AwaitPreviewScan with HardwareStatus.Idle sets
                        // resTrigger to StartFovSelection, returns true and names
                        // StartFovSelection in Error.
                        if (resTrigger != AppTrigger.Version11.AppTrigger.EnterIdle)
                        {
                            res = true;
                            Error = $"Run state is awaiting automation, but hardware is idle. To correct this issue, click State Management tab, then select and run {resTrigger.ToString()} trigger";
                        }
                    }
                    break;
                // RunComplete is flagged whatever hwStatus says, and the message points to the
                // EnterIdle trigger.
                case (int)Version11.AppState.RunComplete:
                    res = true;
                    // appState is an int, so the message shows the state's number, not its member
                    // name.
                    Error = $"Run state is {appState.ToString()}, but should be Idle. To correct, click State Management tab, then select and run {AppTrigger.Version11.AppTrigger.EnterIdle} trigger";
                    break;
                case (int)Version11.AppState.CriticalError:
                    res = true;
                    Error = $"Run state is {appState.ToString()}. To correct, click State Management tab, then select and run {AppTrigger.Version11.AppTrigger.EnterIdle} trigger";
                    break;
                // These tray and flush-cycle waiting states are flagged regardless of the hardware
                // status.
                case (int)Version11.AppState.AwaitTrayRemoveInvalidClean:
                case (int)Version11.AppState.AwaitFlushCycleRemoveTray:
                case (int)Version11.AppState.AwaitFlushCycleTrayNotInserted:
                case (int)Version11.AppState.AwaitTrayRemoveNotInsertedClean:
                case (int)Version11.AppState.AwaitFlushCycleAcceptTray:
                case (int)Version11.AppState.AwaitFlushCycleAcceptFlush:
                case (int)Version11.AppState.AwaitFlushCycleInvalidTray:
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
        /// Compares raw numbers, so "past" means a higher Version11 value; this holds only while
        /// later stages have larger enum values. Equal values return false.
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
            // Both ends are inclusive: ProcessingRun and RunComplete themselves return true, as
            // does every value numerically between them.
            if (appState >= GetProcessingRun() && appState <= GetRunComplete())
            {
                res = true;
            }
  
            return res;
        }

        /// <summary>
        /// Maps a detailed state to the first state of the band it falls in; each band runs from
        /// one super-state value up to, but not including, the next.
        /// </summary>
        public int GetActiveSuperState(int appState)
        {
            // Returned unchanged when no band matches and the state is not CriticalError.
            int newState = 3;  //Idle

            // Checks run in order and the first match wins. Example: a value at least GetCycling()
            // and below GetCleanSetup() returns GetCycling(), while GetCleanSetup() itself fails
            // that test and returns GetCleanSetup() from the next band.
            if (appState >= GetRunSetup()
                && appState < GetProcessingRun())
            {
                // This band ends below ProcessingRun, while the next one starts at LoadInstrument,
                // so a value lying in neither interval falls through to the default.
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
                // The upper bound is exclusive, so RunComplete itself does not match this band.
                newState = GetUnloadFlowCells();
            }
            else if (appState == GetCriticalError())
            {
                // Tested last, so CriticalError reaches this branch only when its value lies
                // outside every band above.
                newState = GetCriticalError();
            }
            return newState;
        }

        /// <summary>
        /// Lists the states a trigger is tied to; an unrecognised trigger yields an empty list,
        /// never null, and each call builds a new list.
        /// </summary>
        public List<int> GetAppStatesForTrigger(int trigger)
        {
            List<int> res = new List<int>();

            // The trigger int is compared against Version11 AppTrigger values, so its number is
            // read with Version11 numbering.
            if (trigger == (int)AppTrigger.Version11.AppTrigger.StartScanAreaSelection)
            {
                res = new List<int>() { GetAwaitTissueFindScanSetupAcquire() };
            }
            else if (trigger == (int)AppTrigger.Version11.AppTrigger.StartFovSelection)
            {
                res = new List<int>() { GetAwaitPreviewScan() };
            }
            else if (trigger == (int)AppTrigger.Version11.AppTrigger.StartAwaitFovSelection)
            {
                res = new List<int>() { GetCycling() };
            }
            else if (trigger == (int)AppTrigger.Version11.AppTrigger.StartValidateTrayTypeClean)
            {
                // StartValidateTrayTypeClean is tied to four clean-tray waiting states.
                res = new List<int>() { GetAwaitTrayRemoveInvalidClean(),
                    GetAwaitTrayRemoveClean(),
                    GetAwaitTrayPresentClean(),
                    GetAwaitTrayRemoveNotInsertedClean()};
            }
            else if (trigger == (int)AppTrigger.Version11.AppTrigger.EnterIdle)
            {
                // EnterIdle covers five states: both setup states, ProcessingRun, RunComplete and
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
        /// Uses the same trigger cases as GetAppStatesForTrigger but returns one parent state; any
        /// unrecognised trigger returns Idle.
        /// </summary>
        public int GetAppStateParentForTrigger(int trigger)
        {

            var parent = GetIdle();

            if (trigger == (int)AppTrigger.Version11.AppTrigger.StartScanAreaSelection)
            {
                parent = GetTissueFindScanSetupAcquire();
            }
            else if (trigger == (int)AppTrigger.Version11.AppTrigger.StartFovSelection)
            {
                parent = GetPreviewScan();
            }
            else if (trigger == (int)AppTrigger.Version11.AppTrigger.StartAwaitFovSelection)
            {
                parent = GetFovSelection();
            }
            else if (trigger == (int)AppTrigger.Version11.AppTrigger.StartValidateTrayTypeClean)
            {
                parent = GetCleanSetup();
            }
            else if (trigger == (int)AppTrigger.Version11.AppTrigger.EnterIdle)
            {
                // For EnterIdle the parent is RunComplete, even though the state list for that
                // trigger also holds setup and error states.
                parent = GetRunComplete();
            }
            return parent; 
        }
    }
}
