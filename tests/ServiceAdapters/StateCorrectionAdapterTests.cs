using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using TalviTo.SMI.Tools.Common.APIVersion;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using TalviTo.SMI.Tools.Common.ServiceAdapters.FileServiceAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.StateCorrectionAdapter;
using TalviTo.SMI.Common.Settings;
using TalviTo.SMI.Tools.Common.ServiceClients.AppState;
using TalviTo.SMI.Tools.Common.ServiceClients.AppTrigger;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;
using Xunit;

namespace TalviTo.Tests.ServiceAdapters
{
    /// <summary>StateCorrectionAdapter replaying triggers against the stand-in, with scan files on disk.</summary>
    [Collection("SMI folders")]
    public class StateCorrectionAdapterTests
    {
        private static StateCorrectionAdapter Adapter(StandIn standIn) => new StateCorrectionAdapter(Options.Create(new ConnectionSettings()),
            Options.Create(new StateRecoverySettings { RootDataDrive = standIn.Home }), Options.Create(standIn.Settings), Options.Create(new StateMachineSettings()),
            new AppStateEnumVersion14(), new AppTriggerEnumVersion14(), new FileServiceAdapter(Options.Create(new StateRecoverySettings { RootDataDrive = standIn.Home })),
            standIn.State(), null, null, new CosMxServiceAPI(new VersionSettingsManagement()));

        private static FlowCell FlowCell(Guid runId) => new FlowCell
        {
            FlowCellId = Guid.NewGuid(), RunId = runId, SlotNumber = 2, SlideId = "S", BarCode = "B",
            Fluorescences = new List<Fluorescence> { new Fluorescence { ChannelId = 1 }, new Fluorescence { ChannelId = 2 } },
        };

        private static void PutRunState(StandIn standIn, string appState, FlowCell flowCell) => standIn.Server.Put("api/state/run", JsonConvert.SerializeObject(new RunState
        {
            AppState = appState, ActiveRun = flowCell == null ? null : new Run { RunId = flowCell.RunId.Value, Active = true, FlowCells = new List<FlowCell> { flowCell } },
        }));

        [Fact]
        public void EnterIdle_ClearsTheError_OnlyFromTheStatesThatAllowIt()
        {
            using (var standIn = new StandIn())
            {
                var adapter = Adapter(standIn);
                PutRunState(standIn, "CriticalError", null);
                Assert.False(adapter.CorrectState("EnterIdle"));
                Assert.Equal("Cannot correct staste there is no active run", adapter.Error);

                PutRunState(standIn, "CriticalError", FlowCell(Guid.NewGuid()));
                Assert.True(adapter.CorrectState("EnterIdle"));
                Assert.Contains("POST api/triggers/clear-critical-error", standIn.Server.Requests);
                Assert.False(adapter.CorrectState("EnterIdle"));
                Assert.Equal("Must be in one of the following states to trigger EnterIdle: RunSetup,RunSetupLanding,ProcessingRun,RunComplete,CriticalError", adapter.Error);
            }
        }

        [Fact]
        public void StartFovSelection_CountsNoPreviewFovsPyramids_AndSendsNoScanRequest()
        {
            using (var standIn = new StandIn())
            {
                PutRunState(standIn, "AwaitingPreviewScan", FlowCell(Guid.NewGuid()));
                var adapter = Adapter(standIn);
                var messages = new List<string>();
                adapter.StateCorrectionEvent.EventOccurred += state => messages.Add(state.Message);
                // StartFovSelection corrects with the file type previewFovs, for which no pyramid is
                // expected and no scan endpoint exists: only the hardware sensor clear is attempted.
                Assert.True(adapter.CorrectState("StartFovSelection"), adapter.Error);
                Assert.Equal(new[] { "previewFovs automation database scan files are in sync", "Correcting state by sending StartFovSelection request" }, messages);
                Assert.DoesNotContain(standIn.Server.Requests, r => r.Contains("preview-scan"));
            }
        }
    }
}
