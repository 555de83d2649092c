using Microsoft.Extensions.Options;
using TalviTo.SMI.Common.ServiceAdapters.Models;
using TalviTo.SMI.Tools.Common.APIVersion;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using TalviTo.SMI.Tools.Common.ServiceAdapters.DatabaseAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Events;
using TalviTo.SMI.Tools.Common.ServiceAdapters.FileServiceAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Models;
using TalviTo.SMI.Tools.Common.ServiceAdapters.StateServiceAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.WindowsServiceAdapter;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;
using System;
using System.Collections.Generic;
using System.Linq;
using File = TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.File;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.StateCorrectionAdapter;

/// <summary>
/// This adapter provides an interface to the correct state method.  This method solves common problems
/// encountered when working on the instrument, software, etc.  Corrects the current state by triggering
/// a state change.  Calling processes should difinitely make sure that the corrections only apply to the instrument
/// they are working on. 
/// </summary>
public class StateCorrectionAdapter : IStateCorrectionAdapter
{

    // Application Service
    private SMIWindowsService _adsService;

    // Set by TriggerCorrection when a correction step fails
    private bool correctionFailed;

    // Configuration
    private readonly ConnectionSettings connectionSettings;
    private readonly StateRecoverySettings stateRecoverySettings;
    private readonly StateMachineSettings stateMachineSettings;

    // App State Version Service
    private readonly TalviTo.SMI.Tools.Common.ServiceClients.AppState.IAppStateEnumVersion appStateEnumVersion;

    // State Trigger Version Service
    private readonly TalviTo.SMI.Tools.Common.ServiceClients.AppTrigger.IAppTriggerEnumVersion appTriggerEnumVersion;

    // File Service
    private readonly IFileServiceAdapter fileServiceAdapter;

    // State Service
    private readonly IStateServiceAdapter stateServiceAdapter;

    // Database Service
    private readonly IDatabaseAdapter databaseAdapter;

    // Windows Service
    private readonly IWindowsServiceAdapter windowsServiceAdapter;

    // Cos Mx Api
    private readonly ICosMxServiceAPI cosMxServiceAPI;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="connectionSettings"></param>
    /// <param name="stateRecoverySettings"></param>
    /// <param name="smiServiceSettings"></param>
    /// <param name="stateMachineSettings"></param>
    public StateCorrectionAdapter
    (
        IOptions<ConnectionSettings> connectionSettings,
        IOptions<StateRecoverySettings> stateRecoverySettings,
        IOptions<SMIServicesSettings> smiServiceSettings,
        IOptions<StateMachineSettings> stateMachineSettings,
        TalviTo.SMI.Tools.Common.ServiceClients.AppState.IAppStateEnumVersion appStateEnumVersion,
        TalviTo.SMI.Tools.Common.ServiceClients.AppTrigger.IAppTriggerEnumVersion appTriggerEnumVersion,
        IFileServiceAdapter fileServiceAdapter,
        IStateServiceAdapter stateServiceAdapter,
        IDatabaseAdapter databaseAdapter,
        IWindowsServiceAdapter windowsServiceAdapter,
        ICosMxServiceAPI cosMxServiceAPI
    )
    {
        this.connectionSettings = connectionSettings.Value;
        this.stateRecoverySettings = stateRecoverySettings.Value;
        this.stateMachineSettings = stateMachineSettings.Value;
        this.appStateEnumVersion = appStateEnumVersion;
        this.appTriggerEnumVersion = appTriggerEnumVersion;
        this.fileServiceAdapter = fileServiceAdapter;
        this.stateServiceAdapter = stateServiceAdapter;
        this.databaseAdapter = databaseAdapter;
        this.windowsServiceAdapter = windowsServiceAdapter;
        this.cosMxServiceAPI = cosMxServiceAPI;

        // Setup Service Settings
        _adsService = smiServiceSettings.Value.Services.Where(s => s.Key == "Application").FirstOrDefault().Value;

        // Setup Event
        StateCorrectionEvent = new StateCorrectionEvent();


    }

    /// <summary>
    /// State Correction Event
    /// </summary>
    public StateCorrectionEvent StateCorrectionEvent { get; set; }

    /// <summary>
    /// Last error message
    /// </summary>
    public string Error { get; set; }

    /// <summary>
    /// This method allows correcting the current state.  It applies recovery logic based on the type of
    /// trigger given.  
    /// </summary>
    /// <param name="trigger"></param>
    /// <returns></returns>
    public bool CorrectState(string trigger)
    {
        // Any exception from the service calls, including faults raised through .Result, is caught
        // here, copied into Error and turned into a false return. The caller never sees an
        // exception.
        try
        {
            // Get Run State
            var runState = this.stateServiceAdapter.GetRunState().Result;
            // A null run state means the state service call failed. The service's own error text
            // is passed through so the caller sees the real cause.
            if (runState == null)
            {
                this.Error = this.stateServiceAdapter.Error;
                return false;
            }
            // Make sure we have an active run
            if (runState.ActiveRun == null)
            {
                this.Error = "Cannot correct staste there is no active run";
                return false;
            }

            // Get Hardware Status
            var hardwareStateResponse = this.stateServiceAdapter.GetHardwareState().Result;
            if (hardwareStateResponse == null)
            {
                this.Error = this.stateServiceAdapter.Error;
                return false;
            }

            // Check that the state is one that supports the given trigger
            DoWorkStateCorrection StateCorrection = Setup(trigger, runState.AppState);
            if (StateCorrection != null)
            {

                // Automation complete trigger requires getting the file info for all scan files
                // so they can be verified later
                foreach (var flowCell in runState.ActiveRun.FlowCells.ToList())
                {
                    // The scan file lists are refreshed for every flow cell before any correction
                    // runs. Pyramid and scan file checks read these lists, so a trigger that is
                    // not an automation trigger still pays for these reads.
                    flowCell.Files = GetFlowCellScanFiles(flowCell.FlowCellId);
                }

                // TriggerCorrection reports failures through events and Error, and it returns
                // nothing. It sets correctionFailed so CorrectState returns false when the
                // correction itself failed partway.
                this.correctionFailed = false;
                TriggerCorrection(runState, StateCorrection, hardwareStateResponse.HardwareStatus);

                return !this.correctionFailed;
            }
            else
            {
                return false;
            }
        }
        catch (Exception ex)
        {
            this.Error = ex.Message;
            return false;
        }
    }

    /// <summary>
    /// Builds the combined list of tissue scan and preview scan files for one flow cell.
    /// FileTypeName is stamped on each file so later checks can tell the two kinds apart. A null
    /// result for either type is skipped, so the method returns an empty list rather than null when
    /// nothing is found.
    /// </summary>
    private ICollection<File> GetFlowCellScanFiles(Guid flowCellId)
    {
        var files = new List<File>();

        // Read State Files (Tissue Scan File)
        var stateFiles = this.stateServiceAdapter.GetFilesByFlowcellIdAndType(flowCellId, FileTypeEnums.TissueScan).Result;
        if (stateFiles != null)
        {
            foreach (var stateFile in stateFiles.ToList())
            {
                stateFile.FileTypeName = FileTypeEnums.TissueScan.ToString();
                files.Add(stateFile);
            }
        }

        var morphologyFiles = this.stateServiceAdapter.GetFilesByFlowcellIdAndType(flowCellId, FileTypeEnums.PreviewScan).Result;
        if (morphologyFiles != null)
        {
            foreach (var morphologyFile in morphologyFiles.ToList())
            {
                morphologyFile.FileTypeName = FileTypeEnums.PreviewScan.ToString();
                files.Add(morphologyFile);
            }
        }

        return files;
    }

    private void TriggerCorrection(RunState runState, DoWorkStateCorrection stateCorrection, HardwareStatus hwStatus)
    {


        // Logging
        var eventData = new DoWorkState { LogEventType = LogEventType.Application }; // Event does not check for nulls and will crash

        // success starts true because the tray branch sends the remove tray request only in some
        // states. When that request is skipped, the check that follows must still pass.
        var success = true;
        var appState = appStateEnumVersion.GetValueString(stateCorrection.AppStateParent);
        var triggerType = appTriggerEnumVersion.GetValueString(stateCorrection.Trigger);
        var flowCells = runState.ActiveRun.FlowCells.ToList();

        // First a special case for automation complete triggers.  These are tricky and require special attention.
        // The problem is the file state moves along with hardware state so the software gets mixed
        // up with what is going on.  Unlike with COmmands, the hardware service does not generate commands for
        // these events so the software does not know when it gets out of synch with it.  Previously we used
        // a timeout to "catch" these out of synch events, which worked ok but was handling the problem backwards.
        // The concept now is that we query the hardware and database to check the actual state.  The actual
        // database is considered to be the source of truth.  The software is then changed to code around
        // expected hardware issues.
        // Note that we access the Hardware service through the API.  If the hardware service is not
        // running, it is easy for the hardware status to be out of synch with the database state.
        if (stateCorrection.AutomationState)
        {
            // Check that the hardware service has completed automation
            if (hwStatus != stateCorrection.HardwareStatus)
            {
                // When every pyramid file for the flow cells is ready, the whole scan finished on
                // disk. Only the stuck hardware sensor needs clearing, so per-slot database repair
                // is not needed.
                if (this.fileServiceAdapter.AreAllPyramidsReady(flowCells, stateCorrection.FileType) == true)
                {

                    // Scan File correction uses a different message if the software is out of synch
                    // due to not receiving a command
                    eventData.LogEventType = LogEventType.Warning;
                    eventData.Message = this.fileServiceAdapter.Message;
                    this.StateCorrectionEvent.TriggerEvent(eventData);

                    // Notify that we are correcting
                    eventData.LogEventType = LogEventType.Warning;
                    eventData.Message = "Correcting state by sending " + triggerType + " request";
                    this.StateCorrectionEvent.TriggerEvent(eventData);

                    // Correct by clearing the senser, this occurs because the software is out of synch with the hardware.
                    // The hardware is sending automation complete, but not generating a command since software was restarted
                    // or software was not running when the command was generated.  So to correct we must force the
                    // hardware sensor to clear.
                    this.stateServiceAdapter.ScanAutomationComplete(stateCorrection.FileType);

                }
                else
                {


                    // Scan File correction uses a different message if the software is out of synch
                    // due to not receiving a command
                    eventData.LogEventType = LogEventType.Debug;
                    eventData.Message = this.fileServiceAdapter.Message;
                    this.StateCorrectionEvent.TriggerEvent(eventData);

                    // Update scan files if needed.  This occurs when the state machine does not receive the automation complete event.
                    // Its important to verify that the database and disk files are in synch and fix if needed since if the system
                    // gets more out of synch by sending a new scan file automation complete, the states get confused.
                    //
                    // This is different from the scan file automation complete correction because it does a few
                    // additional checks for edge cases.
                    // For example, if only one of two slots is complete then it sends automation complete only for the
                    // slot that is complete.  Otherwise it appears to complete twice and gets out of
                    // synch with the state machine.
                    // 
                    // Also this method is called when using the scan files correction trigger.
                    foreach (var flowCell in flowCells)
                    {
                        // Check if scan files are missing in the database and apply corrections as needed
                        var scanFileReadyResult = this.fileServiceAdapter.CanMoveFromAwaitingScanFiles(flowCell, stateCorrection.FileType, appState);
                        // Error type None means this slot needs no correction. Only the
                        // informational message is raised for it.
                        if (scanFileReadyResult.ScanFileErrorType != ScanFileErrorType.None)
                        {

                            if (scanFileReadyResult.ScanFileErrorType == ScanFileErrorType.MissingFromDatabase)
                            {

                                eventData.LogEventType = LogEventType.Debug;
                                eventData.Message = this.fileServiceAdapter.Message;
                                this.StateCorrectionEvent.TriggerEvent(eventData);

                                // Without a readable padding file there is no scan area to send
                                if (scanFileReadyResult.ScanPadding == null)
                                {
                                    this.correctionFailed = true;
                                    eventData.LogEventType = LogEventType.Error;
                                    eventData.Message = this.Error = $"Cannot correct by sending {stateCorrection.FileType} automation complete request. {this.fileServiceAdapter.Message}";
                                    this.StateCorrectionEvent.TriggerEvent(eventData);
                                    continue;
                                }

                                // Notify that we are correcting
                                eventData.LogEventType = LogEventType.Warning;
                                eventData.Message = $"Correcting by sending {stateCorrection.FileType} automation complete request";
                                this.StateCorrectionEvent.TriggerEvent(eventData);

                                // Build payload (need missing files)
                                var payload = this.fileServiceAdapter.ScanAssemblyCompletePayload(flowCell.FlowCellId, scanFileReadyResult.MissingDatabaseScanFiles, scanFileReadyResult.ScanPadding, scanFileReadyResult.ScanArea);

                                // Send scan assembly message state service
                                if (!(success = this.stateServiceAdapter.ScanFileAssemblyEvent(payload, stateCorrection.FileType).Result))
                                {
                                    this.correctionFailed = true;
                                    eventData.LogEventType = LogEventType.Error;
                                    eventData.Message = this.Error = this.stateServiceAdapter.Error;
                                    this.StateCorrectionEvent.TriggerEvent(eventData);
                                    continue;
                                }

                                eventData.LogEventType = LogEventType.Warning;
                                eventData.Message = $"{appState} automation database and disk scan files are in sync for slot {flowCell.SlotNumber}";
                                this.StateCorrectionEvent.TriggerEvent(eventData);

                            }
                            else if (scanFileReadyResult.ScanFileErrorType == ScanFileErrorType.MissingFromDisk)
                            {

                                // Files missing from disk cannot be rebuilt from the database. The
                                // whole correction stops at this point, and any slots that come
                                // later in the list are not processed.
                                eventData.LogEventType = LogEventType.Error;
                                eventData.Message = this.fileServiceAdapter.Message;
                                this.StateCorrectionEvent.TriggerEvent(eventData);

                                this.Error = $"Cannot correct by sending {stateCorrection.FileType} automation complete request. {this.fileServiceAdapter.Message}";
                                this.correctionFailed = true;
                                eventData.LogEventType = LogEventType.Error;
                                eventData.Message = this.Error;
                                this.StateCorrectionEvent.TriggerEvent(eventData);

                                return;
                            }

                        }
                        else
                        {

                            // Nothing to do, missing files are OK
                            eventData.LogEventType = LogEventType.Info;
                            eventData.Message = this.fileServiceAdapter.Message;
                            this.StateCorrectionEvent.TriggerEvent(eventData);
                        }

                    }


                }
            }
            else
            {
                // In this case Error is set but the event is only Debug. Because this method runs
                // on a timer, a retry is expected until the hardware status changes.
                this.Error = $"Hardware {stateCorrection.HardwareStatus} automation is not complete";
                this.correctionFailed = true;
                eventData.LogEventType = LogEventType.Debug;
                eventData.Message = this.Error;
                this.StateCorrectionEvent.TriggerEvent(eventData);

                // Hardware service still reports automation complete so don't push
                // a state change until hardware service updates as otherwise the system
                // gets into an error mode.  Caller can just call correction again until
                // the database is updated.
                return;
            }

        }
        else if (stateCorrection.Trigger == this.appTriggerEnumVersion.GetEnterIdle())
        {

            // Notify that we are correcting
            eventData.LogEventType = LogEventType.Warning;
            eventData.Message = "Correcting state by sending enter idle request";
            this.StateCorrectionEvent.TriggerEvent(eventData);

            // Only easy way to do this is to clear error so they can try again.
            if (!(success = this.stateServiceAdapter.ClearCriticalError().Result))
            {
                this.correctionFailed = true;
                eventData.LogEventType = LogEventType.Error;
                eventData.Message = this.Error = this.stateServiceAdapter.Error;
                this.StateCorrectionEvent.TriggerEvent(eventData);
                return;
            }

        }
        else if (stateCorrection.Trigger == this.appTriggerEnumVersion.GetStartAwaitFovSelection())
        {

            // State is not expected to be out of synch since this is in the CLient Service, not the
            // state machine.  Just force the state back to the previous state and allow it to
            // advance through the logic in the FOV selection service
            if (!(success = this.stateServiceAdapter.ForceStateChange(this.appStateEnumVersion.GetAwaitFovSelection()).Result))
            {
                this.correctionFailed = true;
                eventData.LogEventType = LogEventType.Error;
                eventData.Message = this.Error = this.stateServiceAdapter.Error;
                this.StateCorrectionEvent.TriggerEvent(eventData);
                return;
            }

        }
        else if (stateCorrection.Trigger == this.appTriggerEnumVersion.GetStartLoadBottles())
        {

            // Notify that we are correcting
            eventData.LogEventType = LogEventType.Warning;
            eventData.Message = "Correcting state by sending remove reagent bottle request";
            this.StateCorrectionEvent.TriggerEvent(eventData);

            // Sometimes a step can occur in client service twice, which puts the bottle state command out of synch
            // with the state machine.  Since we have this tool we can just correct this by redoing the last two
            // required steps again.
            if (stateCorrection.CurrentAppState != this.appStateEnumVersion.GetAwaitLoadBottles())
            {
                // The RFIDs are replayed in the order they appear in the settings. The first
                // failed read stops the whole sequence, and any bottles already reported stay
                // reported.
                foreach (var id in this.stateMachineSettings.RemoveBottleRfids)
                {
                    if (!(success = this.stateServiceAdapter.BottleRfidReadComplete(id).Result))
                    {
                        this.correctionFailed = true;
                        eventData.LogEventType = LogEventType.Error;
                        eventData.Message = this.Error = this.stateServiceAdapter.Error;
                        this.StateCorrectionEvent.TriggerEvent(eventData);
                        return;
                    }

                    eventData.LogEventType = LogEventType.Warning;
                    eventData.Message = $"{id.Name} removed";
                    this.StateCorrectionEvent.TriggerEvent(eventData);
                }
            }

            // Finish with load
            foreach (var id in this.stateMachineSettings.LoadBottleRfids)
            {
                if (!(success = this.stateServiceAdapter.BottleRfidReadComplete(id).Result))
                {
                    this.correctionFailed = true;
                    eventData.LogEventType = LogEventType.Error;
                    eventData.Message = this.Error = this.stateServiceAdapter.Error;
                    this.StateCorrectionEvent.TriggerEvent(eventData);
                    return;
                }

                eventData.LogEventType = LogEventType.Warning;
                eventData.Message = $"{id.Name} loaded";
                this.StateCorrectionEvent.TriggerEvent(eventData);
            }

        }
        else if (stateCorrection.Trigger == this.appTriggerEnumVersion.GetStartValidateTrayTypeClean())
        {

            // Must have a tray present with valid RFID
            var trayStateResponse = this.stateServiceAdapter.GetTrayState().Result;
            // A null response is a service failure, which is different from "no tray present".
            // Each case gets its own message.
            if (trayStateResponse == null)
            {
                this.correctionFailed = true;
                eventData.LogEventType = LogEventType.Error;
                eventData.Message = this.Error = this.stateServiceAdapter.Error;
                this.StateCorrectionEvent.TriggerEvent(eventData);
                return;
            }

            // Check that a tray is present
            if (!trayStateResponse.TrayPresent)
            {
                eventData.LogEventType = LogEventType.Error;
                this.correctionFailed = true;
                eventData.Message = this.Error = "Hardware service tray sensor indicates that a tray is not present. Insert a cleaning tray before correcting.";
                this.StateCorrectionEvent.TriggerEvent(eventData);
                return;
            }

            // Notify that we are correcting
            eventData.LogEventType = LogEventType.Warning;
            eventData.Message = "Correcting state by sending remove tray request";
            this.StateCorrectionEvent.TriggerEvent(eventData);

            // In await tray present clean, the tray was already removed. The remove read is
            // skipped, and success keeps its earlier true value.
            if (stateCorrection.CurrentAppState != this.appStateEnumVersion.GetAwaitTrayPresentClean())
            {
                // Send remove tray completion
                success = this.stateServiceAdapter.TrayRfidReadComplete(this.stateMachineSettings.RemoveTrayRfid).Result;
            }

            if (!success)
            {
                this.correctionFailed = true;
                eventData.LogEventType = LogEventType.Error;
                eventData.Message = this.Error = this.stateServiceAdapter.Error;
                this.StateCorrectionEvent.TriggerEvent(eventData);
                return;
            }

            // Notify that we are correcting
            eventData.LogEventType = LogEventType.Warning;
            eventData.Message = "Correcting state by sending insert and validate tray request";
            this.StateCorrectionEvent.TriggerEvent(eventData);

            // Send insert and validate tray
            success = this.stateServiceAdapter.TrayRfidReadComplete(this.stateMachineSettings.CleaningTrayRfid).Result;
            if (!success)
            {
                this.correctionFailed = true;
                eventData.LogEventType = LogEventType.Error;
                eventData.Message = this.Error = this.stateServiceAdapter.Error;
            }
            else
            {
                eventData.LogEventType = LogEventType.Warning;
                eventData.Message = appState + " corrected";
            }

            // The error and success paths share this single TriggerEvent call, so exactly one
            // final event is raised.
            this.StateCorrectionEvent.TriggerEvent(eventData);

        }
    }

    /// <summary>
    /// This function gets all of the logic for doing work ready
    /// </summary>
    /// <param name="trigger"></param>
    /// <param name="appState"></param>
    /// <returns></returns>
    private DoWorkStateCorrection Setup(string trigger, string appState)
    {
        // Do work has all of the logic relating to state service
        DoWorkStateCorrection stateCorrection = new DoWorkStateCorrection(trigger, appState, this.appStateEnumVersion, this.appTriggerEnumVersion);
        // Validate and Get Hardware State
        if (!stateCorrection.ValidStateCorrection)
        {
            // This function runs in a timer.  We don't want to fill the logs with this error
            // just go around until the app state is in a correct state.  The hardware can be doing work
            // and the command loop doing work and since they are asychnronous, this situation can occur
            // on occassion
            var toStates = string.Join(",", stateCorrection.ToAppStates());
            this.Error = "Must be in one of the following states to trigger " + trigger + ": " + toStates;
            return null;
        }

        return stateCorrection;
    }
}
