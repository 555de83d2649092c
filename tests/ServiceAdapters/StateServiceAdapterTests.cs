/*
 * Checks StateServiceAdapter's calls to the Application and Hardware services on a StandIn server.
 * The areas are runs, flow cells with their files and scan areas, triggers, door locks, RFID
 * scans, consumables, kits and instrument state. Tests set the server's behaviour through
 * AppState, HardwareStatus, Put and Stop, then read back what was posted with Get and Requests.
 * Failures come back as null or false with the reason in Error, and each later failure replaces
 * that text.
 */
using Newtonsoft.Json;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;
using Xunit;
using HardwareService = TalviTo.SMI.Tools.Common.ServiceClients.Models.HardwareService;

namespace TalviTo.Tests.ServiceAdapters
{
    /// <summary>StateServiceAdapter against the instrument services stand-in.</summary>
    [Collection("SMI folders")]
    public class StateServiceAdapterTests
    {
        [Fact]
        public async Task Runs_AreUpdatedRead_AndScrubbedWhenIdle()
        {
            using (var standIn = new StandIn())
            {
                var adapter = standIn.State();
                var run = new Run { RunId = Guid.NewGuid(), Active = false, State = "Completed" };
                // UpdateRun returns the stored run. That run is then found by id and is the only
                // run listed.
                Assert.Equal(run.RunId, (await adapter.UpdateRun(run)).RunId);
                Assert.Equal("Completed", (await adapter.GetRunById(run.RunId)).State);
                Assert.Single(await adapter.GetRuns());

                // Scrubbing is refused while the app is in RunSetup and succeeds once it is Idle.
                standIn.Server.AppState = "RunSetup";
                Assert.False((await adapter.ScrubStaleRuns()).Result);
                standIn.Server.AppState = "Idle";
                Assert.True((await adapter.ScrubStaleRuns()).Result);
                // After scrubbing, the completed run is gone: GetRunById returns null and sets
                // Error instead of throwing.
                Assert.Null(await adapter.GetRunById(run.RunId));
                Assert.Equal("Failed to get run by id", adapter.Error);
            }
        }

        [Fact]
        public async Task ScrubStaleRuns_NeedsTheApiThatHasIt()
        {
            // An older installed version: ScrubStaleRuns rejects it by CosMx version and never
            // posts the scrub request.
            using (var standIn = new StandIn("4.0.0.0"))
            {
                var result = await standIn.State().ScrubStaleRuns();
                Assert.False(result.Result);
                Assert.Contains("not supported for CosMx version 4.0.0.0", result.Error);
                Assert.DoesNotContain("POST api/runs/scrub-stale", standIn.Server.Requests);
            }
        }

        [Fact]
        public async Task FlowCells_FilesAndScanAreas_AreRead()
        {
            using (var standIn = new StandIn())
            {
                var adapter = standIn.State();
                Guid flowCellId = Guid.NewGuid();
                // The flow cell, an empty TissueScan file list and a tissue-find scan area are put
                // on the server at the paths the adapter reads.
                standIn.Server.Put($"api/flowcells/{flowCellId}", JsonConvert.SerializeObject(new FlowCell { FlowCellId = flowCellId, SlideId = "S1", BarCode = "B1", SlotNumber = 2 }));
                standIn.Server.Put($"api/flowcells/{flowCellId}/files/TissueScan", "[]");
                standIn.Server.Put($"api/flowcells/{flowCellId}/scan-area/tissue-find", JsonConvert.SerializeObject(new ScanArea { FlowCellId = flowCellId, PaddingOffsetX = 7 }));

                Assert.Equal(2, (await adapter.GetFlowCellById(flowCellId)).SlotNumber);
                Assert.Empty(await adapter.GetFilesByFlowcellIdAndType(flowCellId, FileTypeEnums.TissueScan));
                Assert.Equal(7, (await adapter.GetTissueFindScanAreaByFlowcellId(flowCellId)).PaddingOffsetX);

                // Nothing was put for the preview scan area, so the 404 becomes null with the flow
                // cell id and the status in Error.
                Assert.Null(await adapter.GetPreviewScanAreaByFlowcellId(flowCellId));
                Assert.Equal($"Failed to query preview scan area for flowcell {flowCellId}. (NotFound)", adapter.Error);
                // Guid.Empty is refused, with "empty guid" in the message.
                Assert.Null(await adapter.GetTissueFindScanAreaByFlowcellId(Guid.Empty));
                Assert.Contains("empty guid", adapter.Error);
            }
        }

        [Fact]
        public async Task Triggers_AreSent_AndCancelAndClearReturnToIdle()
        {
            using (var standIn = new StandIn())
            {
                var adapter = standIn.State();
                standIn.Server.AppState = "RunSetup";
                // Both CancelRunSetup and ClearCriticalError return the app to Idle, so RunSetup
                // is set again before the second call.
                Assert.True(await adapter.CancelRunSetup());
                Assert.True(await adapter.IsCosMxIdle());
                standIn.Server.AppState = "RunSetup";
                Assert.True(await adapter.ClearCriticalError());
                Assert.True(await adapter.IsCosMxIdle());

                Assert.True(await adapter.BottleRfidReadComplete(new BottleState { Tag = "bottle-7" }));
                // Get returns the body the server received, so finding the tag shows the payload
                // was posted.
                Assert.Contains("bottle-7", standIn.Server.Get("api/triggers/bottle-rfid-read-complete"));
                Assert.True(await adapter.TrayRfidReadComplete(new TrayRfidRead { Tag = "tray-3" }));
                Assert.Contains("tray-3", standIn.Server.Get("api/triggers/tray-rfid-read-complete"));
                // PreviewScan maps to the preview-scan-complete trigger path.
                Assert.True(await adapter.ScanAutomationComplete(FileTypeEnums.PreviewScan));
                Assert.Contains("POST api/triggers/preview-scan-complete", standIn.Server.Requests);
                Guid flowCellId = Guid.NewGuid();
                // A TissueScan assembly posts to files/tissue-scan-assembly, with the flow cell id
                // in the body.
                Assert.True(await adapter.ScanFileAssemblyEvent(new ScanAssemblyCompletePayload { FlowCellId = flowCellId }, FileTypeEnums.TissueScan));
                Assert.Contains(flowCellId.ToString(), standIn.Server.Get("api/files/tissue-scan-assembly"));

                // SpotFile has no assembly event, so the call gives false with the reason in
                // Error.
                Assert.False(await adapter.ScanFileAssemblyEvent(new ScanAssemblyCompletePayload(), FileTypeEnums.SpotFile));
                Assert.Equal("SpotFile is not a supported scan file assembly event", adapter.Error);
            }
        }

        [Fact]
        public async Task Doors_LockOnlyWhileTheHardwareIsIdle()
        {
            using (var standIn = new StandIn())
            {
                var adapter = standIn.State();
                Assert.True(await adapter.PostUpperDoorLockState(true));
                Assert.True(await adapter.PostTrayDoorLockState(false));
                Assert.True(await adapter.PostWasteDoorLockState(true));
                // The server keeps the last posted lock value as the text true or false.
                Assert.Equal("true", standIn.Server.Get("api/doors/upper/lock"));
                Assert.Equal("false", standIn.Server.Get("api/doors/tray/lock"));

                // With the hardware Busy, the lock request is refused and the stored value stays
                // true.
                standIn.Server.HardwareStatus = "Busy";
                Assert.False(await adapter.PostUpperDoorLockState(false));
                Assert.Equal("Hardware, cannot set upper door lock state. Automation is not idle.", adapter.Error);
                Assert.Equal("true", standIn.Server.Get("api/doors/upper/lock"));
            }
        }

        [Fact]
        public async Task HardwareRfidScans_ConsumablesAndStates()
        {
            using (var standIn = new StandIn())
            {
                var adapter = standIn.State();
                Assert.True(await adapter.PostRFIDScanStartBottles());
                Assert.True(await adapter.PostRFIDScanStartTray());
                Assert.True(await adapter.PostRFIDScanCancel());
                Assert.True(await adapter.PostSetConsumablesUnused());
                // Requests are recorded in call order as method and path, and only the POSTs are
                // compared, so the order of these four calls matters.
                Assert.Equal(new[] { "POST api/rfid/scan/bottles", "POST api/rfid/scan/tray", "POST api/rfid/scan/cancel", "POST api/consumables/unused" },
                    standIn.Server.Requests.Where(r => r.StartsWith("POST")));

                standIn.Server.Put("api/instrument/tray", JsonConvert.SerializeObject(new HardwareService.TrayState { TrayPresent = true }));
                Assert.True((await adapter.GetTrayState()).TrayPresent);
                // An empty JSON object is enough for a non-null instrument state.
                standIn.Server.Put("api/instrument/state", "{}");
                Assert.NotNull(await adapter.GetInstrumentState());
            }
        }

        [Fact]
        public async Task Kits_AreRead()
        {
            using (var standIn = new StandIn())
            {
                var adapter = standIn.State();
                // These kits come from the Application service paths, not from the CES paths that
                // CgsCesAdapter reads.
                standIn.Server.Put("api/probe-kits", JsonConvert.SerializeObject(new[] { new ProbeKit { Name = "Probe A", AnalyteType = "RNA" } }));
                standIn.Server.Put("api/morphology-kits", JsonConvert.SerializeObject(new[] { new MorphologyKit { Name = "Morph B", FocusChannel = "DAPI", Tissue = "FFPE", AnalyteType = "RNA" } }));
                Assert.Equal("Probe A", (await adapter.GetProbeKits()).Single().Name);
                Assert.Equal("Morph B", (await adapter.GetMorphologyKits()).Single().Name);
            }
        }

        [Fact]
        public async Task AnUnreachableService_GivesNullAndTheReason()
        {
            using (var standIn = new StandIn())
            {
                var adapter = standIn.State();
                // With the server stopped, reads give null and posts give false, and each message
                // names the service that could not be reached.
                standIn.Server.Stop();
                Assert.Null(await adapter.GetRuns());
                Assert.StartsWith("Application is not running, cannot request runs.", adapter.Error);
                Assert.False(await adapter.PostRFIDScanStartTray());
                Assert.StartsWith("Hardware, cannot start RFID scan for Tray.", adapter.Error);
            }
        }
    }
}
