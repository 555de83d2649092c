/*
 * Checks the application-state version wrappers. A theory runs the same text-to-value mapping
 * checks against each installer version supplied by InstallerVersions. Facts on the version 14 and
 * 20 wrappers check invalid-state detection against hardware status, and where the appended states
 * fall relative to the super states. Each test builds its own wrapper, so nothing is shared
 * between tests, and each Error check reads the message left by the IsInvalidState call just
 * before it on that same instance.
 */
using TalviTo.SMI.Tools.Common.ServiceClients.AppState;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;
using Xunit;
using V14 = TalviTo.SMI.Tools.Common.ServiceClients.AppState.Version14.AppState;
using V20 = TalviTo.SMI.Tools.Common.ServiceClients.AppState.Version20.AppState;

namespace TalviTo.Tests.ServiceClients
{
    public class AppStateVersionTests
    {
        /// <summary>
        /// Each entry becomes one run of the theory, so a new installer wrapper is tested by adding
        /// it to this list.
        /// </summary>
        public static TheoryData<IAppStateEnumVersion> InstallerVersions => new TheoryData<IAppStateEnumVersion>
        {
            new AppStateEnumVersion11(), new AppStateEnumVersion12(), new AppStateEnumVersion13(), new AppStateEnumVersion14(),
        };

        // The adapters decide "idle" by mapping the service's state text through the version wrapper.
        [Theory]
        [MemberData(nameof(InstallerVersions))]
        public void StateText_MapsToVersionValue_UnknownTextIsNotIdle(IAppStateEnumVersion version)
        {
            Assert.Equal(version.GetIdle(), version.GetValueFromString("Idle"));
            // Unknown text and null must both map to something other than the idle value, so an
            // unrecognised state is never taken as idle.
            Assert.NotEqual(version.GetIdle(), version.GetValueFromString("Unknown"));
            Assert.NotEqual(version.GetIdle(), version.GetValueFromString(null));
            Assert.Equal("RunSetup", version.GetValueString(version.GetRunSetup()));
        }

        [Fact]
        public void InvalidState_AwaitingAutomationWithIdleHardware_NamesTheTrigger()
        {
            var version = new AppStateEnumVersion14();

            Assert.True(version.IsInvalidState((int)V14.AwaitingPreviewScan, HardwareStatus.Idle));
            Assert.Contains("StartFovSelection", version.Error);
            // The same state with busy hardware is valid, so the result depends on both arguments;
            // AwaitCleanTrayPresent below is invalid even while busy.
            Assert.False(version.IsInvalidState((int)V14.AwaitingPreviewScan, HardwareStatus.Busy));
            Assert.False(version.IsInvalidState((int)V14.AwaitCycling, HardwareStatus.Idle));
            Assert.True(version.IsInvalidState((int)V14.AwaitCleanTrayPresent, HardwareStatus.Busy));
            Assert.Contains("Insert correct consumable", version.Error);
            Assert.True(version.IsInvalidState((int)V14.RunComplete, HardwareStatus.Idle));
        }

        // The login/error screens and the debug blocks sit after the run states; the wrappers
        // place them by value ranges.
        [Fact]
        public void AppendedStates_FallInTheirRanges()
        {
            var v14 = new AppStateEnumVersion14();
            Assert.True(v14.IsProcessingRunState((int)V14.ErrorScreen));
            Assert.Equal((int)V14.LoadInstrument, v14.GetActiveSuperState((int)V14.LoginScreen));
            // ErrorScreen counts as a run state, yet it is not judged past Cycling even though it
            // sits after the run states.
            Assert.False(v14.IsPastSuperState((int)V14.ErrorScreen, (int)V14.Cycling));

            var v20 = new AppStateEnumVersion20();
            Assert.Equal((int)V20.LoadInstrument, v20.GetActiveSuperState((int)V20.DebugWashTrayPresent1));
            Assert.True(v20.IsProcessingRunState((int)V20.UnloadFlowCellsDebug));
            Assert.False(v20.IsPastSuperState((int)V20.EndCleanSetup, (int)V20.Idle));
            // The debug unload state is past Cycling but not past UnloadFlowCells, which places it
            // inside the unload part of the sequence.
            Assert.True(v20.IsPastSuperState((int)V20.UnloadEmptyWasteDebug, (int)V20.Cycling));
            Assert.False(v20.IsPastSuperState((int)V20.UnloadEmptyWasteDebug, (int)V20.UnloadFlowCells));
        }
    }
}
