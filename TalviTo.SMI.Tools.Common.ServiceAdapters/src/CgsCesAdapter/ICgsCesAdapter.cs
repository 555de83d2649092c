/*
 * Contract for CGS/CES calls. It lists probe kits, morphology kits and flow cell owners, pushes
 * AtoMx and instrument configuration, and reads partial or full DTA configuration. It also
 * registers AtoMx by serial number and syncs a serial number.
 */
using TalviTo.SMI.Common.ServiceAdapters.Events;
using TalviTo.SMI.Tools.Common.ServiceAdapters.BatchAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Models;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.DTAInstrumentConfigClient;
using CGSInstrumentConfiguration = TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.CGSInstrumentConfiguration;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.FlowCellService;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.MorphologyKitService;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ProbeKitService;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.CgsCesAdapter
{
    public interface ICgsCesAdapter
    {
        string Error { get; set; }
        Task<List<ProbeKit>> CgsCesCosmxProbeKitAsync();
        Task<List<MorphologyKit>> CgsCesCosmxMorphologyKitAsync();
        Task<List<FlowcellOwner>> CgsCesCosmxFlowCellOwnersAsync();
        /// <summary>
        /// This member, CgsConfigurationInstrumentConfigAsync and RegisterAtoMx are the only ones
        /// here that take an access token string from the caller.
        /// </summary>
        Task CgsConfigurationAtomxConfigAsync(string access_token);
        Task CgsConfigurationInstrumentConfigAsync(CGSInstrumentConfiguration body, string access_token);
        Task<PartialInstrumentConfiguration> CgsConfigurationDtaConfigurationAsync();
        Task<DTAInstrumentConfiguration> CgsConfigurationDtaFullConfigurationAsync();
        Task<bool> RegisterAtoMx(string serialNumber, string access_token);
        Task<bool> SyncSerialNumber(string serialNumber);
    }
}
