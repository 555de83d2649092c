/*
 * Checks CgsCesAdapter against the CES and CGS endpoints of a StandIn server. Kit and owner lists
 * are put on the server before they are read. Registration needs a token fetched by a StandIn
 * AuthClientAdapter for the Application service; after that, the full configuration carries the
 * serial and the installed software version. A token the server refuses leaves the instrument
 * configuration unset.
 */
using Newtonsoft.Json;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.MorphologyKitService;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ProbeKitService;
using Xunit;

namespace TalviTo.Tests.ServiceAdapters
{
    /// <summary>CgsCesAdapter against the instrument services stand-in's CGS.</summary>
    [Collection("SMI folders")]
    public class CgsCesAdapterTests
    {
        [Fact]
        public async Task Kits_AndOwners_AreReadFromTheCesVersionOfTheInstalledSoftware()
        {
            using (var standIn = new StandIn())
            {
                // These exact v2 paths must be the ones requested for the default StandIn version,
                // 6.1.201150.0.
                standIn.Server.Put("api/ces/v2/cosmx/probe-kits", JsonConvert.SerializeObject(new[] { new ProbeKit { Name = "Probe A" } }));
                standIn.Server.Put("api/ces/v2/cosmx/morphology-kits", JsonConvert.SerializeObject(new[] { new MorphologyKit { Name = "Morph B" } }));
                // Two empty JSON objects are enough to count two owners.
                standIn.Server.Put("api/ces/v2/cosmx/owners", "[{},{}]");
                var adapter = standIn.Cgs();
                Assert.Equal("Probe A", (await adapter.CgsCesCosmxProbeKitAsync()).Single().Name);
                Assert.Equal("Morph B", (await adapter.CgsCesCosmxMorphologyKitAsync()).Single().Name);
                Assert.Equal(2, (await adapter.CgsCesCosmxFlowCellOwnersAsync()).Count);
            }
        }

        [Fact]
        public async Task Registration_AndSerialSync_SetTheDtaConfiguration()
        {
            using (var standIn = new StandIn())
            {
                var adapter = standIn.Cgs();
                // Before registration there is no full configuration, so the call gives null and
                // puts the reason in Error.
                Assert.Null(await adapter.CgsConfigurationDtaFullConfigurationAsync());
                Assert.Equal("Failed to get AtoMx full configuration", adapter.Error);

                string token = await standIn.Auth().GetAccessToken(standIn.Settings.Services["Application"]);
                // Registration reads the atomx configuration from the CGS. Afterwards the full
                // configuration holds serial SN-1 and the version written by StandIn.
                Assert.True(await adapter.RegisterAtoMx("SN-1", token));
                Assert.Contains("GET api/cgs/v1/configuration/atomx", standIn.Server.Requests);
                var full = await adapter.CgsConfigurationDtaFullConfigurationAsync();
                Assert.Equal("SN-1", full.DeviceSerialNumber);
                Assert.Equal("6.1.201150.0", full.DeviceSoftwareVersion);
                // SyncSerialNumber replaces the serial stored at registration.
                Assert.True(await adapter.SyncSerialNumber("SN-2"));
                Assert.Equal("SN-2", (await adapter.CgsConfigurationDtaFullConfigurationAsync()).DeviceSerialNumber);
                Assert.Equal(3, (await adapter.CgsConfigurationDtaConfigurationAsync()).NumberOfRetries);
            }
        }

        [Fact]
        public async Task Registration_RefusedByTheCgs_IsAFailure()
        {
            using (var standIn = new StandIn())
            {
                var adapter = standIn.Cgs();
                // A refused token gives false with the 401 status in Error, and nothing is stored
                // under the instrument configuration path.
                Assert.False(await adapter.RegisterAtoMx("SN-1", "not-a-token"));
                Assert.Contains("401", adapter.Error);
                Assert.Null(standIn.Server.Get("api/cgs/v1/configuration/instrument"));
            }
        }
    }
}
