/*
 * Checks StateCorrectionAdapter, which reads the run state from a StandIn server and carries out a
 * requested trigger only from states that allow it. Adapter wires it with RootDataDrive set to the
 * StandIn home, so scan files written there are found. PutRunState stores the app state and the
 * optional active run that the adapter reads. The cases are a refused and an allowed EnterIdle, a
 * tray check using the version 11 enums, and a preview scan assembly payload rebuilt from a
 * pyramid TIFF and Padding.json on disk.
 */
using System.IO;
using BitMiracle.LibTiff.Classic;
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
        /// <summary>
        /// The same RootDataDrive goes to the adapter and its FileServiceAdapter, so both look
        /// under the StandIn home. States and triggers default to the version 14 enums.
        /// </summary>
        private static StateCorrectionAdapter Adapter(StandIn standIn, IAppStateEnumVersion states = null, IAppTriggerEnumVersion triggers = null) => new StateCorrectionAdapter(Options.Create(new ConnectionSettings()),
            Options.Create(new StateRecoverySettings { RootDataDrive = standIn.Home }), Options.Create(standIn.Settings), Options.Create(new StateMachineSettings()),
            states ?? new AppStateEnumVersion14(), triggers ?? new AppTriggerEnumVersion14(), new FileServiceAdapter(Options.Create(new StateRecoverySettings { RootDataDrive = standIn.Home })),
            standIn.State(), null, null, new CosMxServiceAPI(new VersionSettingsManagement()));

        /// <summary>
        /// A run-linked flow cell in slot 2 with channels 1 and 2. The preview scan test finds
        /// channel 2's file among these channels.
        /// </summary>
        private static FlowCell FlowCell(Guid runId) => new FlowCell
        {
            FlowCellId = Guid.NewGuid(), RunId = runId, SlotNumber = 2, SlideId = "S", BarCode = "B",
            Fluorescences = new List<Fluorescence> { new Fluorescence { ChannelId = 1 }, new Fluorescence { ChannelId = 2 } },
        };

        /// <summary>
        /// A null flowCell stores a run state with no active run. RunId is read with .Value, so a
        /// flow cell passed here must have a RunId.
        /// </summary>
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
                // With no active run, EnterIdle is refused before any trigger is sent.
                Assert.False(adapter.CorrectState("EnterIdle"));
                Assert.Equal("Cannot correct staste there is no active run", adapter.Error);

                PutRunState(standIn, "CriticalError", FlowCell(Guid.NewGuid()));
                // From CriticalError with an active run, EnterIdle is carried out by posting
                // clear-critical-error.
                Assert.True(adapter.CorrectState("EnterIdle"));
                Assert.Contains("POST api/triggers/clear-critical-error", standIn.Server.Requests);
                // A second attempt fails because the server's state after the clear is no longer
                // one of the states listed in the message.
                Assert.False(adapter.CorrectState("EnterIdle"));
                Assert.Equal("Must be in one of the following states to trigger EnterIdle: RunSetup,RunSetupLanding,ProcessingRun,RunComplete,CriticalError", adapter.Error);
            }
        }

        [Fact]
        public void ValidateTrayTypeClean_WithNoTrayPresent_IsNotCorrected()
        {
            using (var standIn = new StandIn())
            {
                PutRunState(standIn, "AwaitTrayRemoveClean", FlowCell(Guid.NewGuid()));
                standIn.Server.Put("api/instrument/tray", "{\"trayPresent\":false}");
                // The state and trigger names used here come from the version 11 enum sets.
                var adapter = Adapter(standIn, new AppStateEnumVersion11(), new AppTriggerEnumVersion11());
                // The tray sensor reports no tray, so the correction stops with the Hardware
                // service message.
                Assert.False(adapter.CorrectState("StartValidateTrayTypeClean"));
                Assert.StartsWith("Hardware service tray sensor indicates that a tray is not present", adapter.Error);
            }
        }

        [Fact]
        public void PreviewScanOnDisk_MissingFromTheDatabase_IsSentAsAssembled()
        {
            using (var standIn = new StandIn())
            {
                var flowCell = FlowCell(Guid.NewGuid());
                // The scan folder sits under RootDataDrive and is named from the active run's id
                // and the machine name, so the adapter can find it from the run state alone.
                string scan = Path.Combine(standIn.Home, $"Run_{flowCell.RunId}_{System.Environment.MachineName}_ControlCenter", "FC_A_S2", "PreviewScan");
                Directory.CreateDirectory(scan);
                // Offsets of 4 px in x and 8 px in y set the inset of the scan polygon.
                System.IO.File.WriteAllText(Path.Combine(scan, "Padding.json"), "{\"xOffsetPx\":4,\"yOffsetPx\":8}");
                string pyramid = Path.Combine(scan, "Channel-2_PreviewScanPyramid.tiff");
                // The image is 64 by 48 in 16-pixel tiles, which gives 4 by 3 = 12 tiles, each
                // written as 256 zero bytes.
                using (var tiff = Tiff.Open(pyramid, "w"))
                {
                    tiff.SetField(TiffTag.IMAGEWIDTH, 64);
                    tiff.SetField(TiffTag.IMAGELENGTH, 48);
                    tiff.SetField(TiffTag.TILEWIDTH, 16);
                    tiff.SetField(TiffTag.TILELENGTH, 16);
                    tiff.SetField(TiffTag.BITSPERSAMPLE, 8);
                    tiff.SetField(TiffTag.SAMPLESPERPIXEL, 1);
                    tiff.SetField(TiffTag.PHOTOMETRIC, Photometric.MINISBLACK);
                    tiff.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.CENTIMETER);
                    tiff.SetField(TiffTag.XRESOLUTION, 100f);
                    tiff.SetField(TiffTag.YRESOLUTION, 100f);
                    for (int tile = 0; tile < tiff.NumberOfTiles(); tile++)
                    {
                        tiff.WriteEncodedTile(tile, new byte[16 * 16], 16 * 16);
                    }
                }
                // The run state is put after the files exist, in AwaitingPreviewScan with this
                // flow cell active.
                PutRunState(standIn, "AwaitingPreviewScan", flowCell);

                var adapter = Adapter(standIn);
                // Error is passed as the assertion message, so a failure shows the adapter's
                // reason.
                Assert.True(adapter.CorrectState("StartFovSelection"), adapter.Error);
                var payload = JsonConvert.DeserializeObject<ScanAssemblyCompletePayload>(standIn.Server.Get("api/files/preview-scan-assembly"));
                Assert.Equal(flowCell.FlowCellId, payload.FlowCellId);
                // Only channel 2's pyramid exists, so the payload carries exactly that file.
                Assert.Equal(pyramid, payload.Files.Single().FilePath);
                Assert.Equal(2, payload.Files.Single().ChannelId);
                // The polygon is the image bounds inset by the padding. X runs from 4 to 64 − 4 =
                // 60, and Y from 8 to 48 − 8 = 40, giving four corners.
                Assert.Equal(new[] { 4f, 60f, 4f, 60f }, payload.ScanPolygon.Select(p => p.X));
                Assert.Equal(new[] { 8f, 8f, 40f, 40f }, payload.ScanPolygon.Select(p => p.Y));
            }
        }
    }
}
