using System.CodeDom.Compiler;
using Newtonsoft.Json;

namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;

[GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
public class InstrumentState
{
    [JsonProperty("doors", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public DoorState? Doors { get; set; }

    [JsonProperty("nest", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public NestState? Nest { get; set; }

    [JsonProperty("tray", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public TrayState? Tray { get; set; }

    [JsonProperty("waste", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public WasteState? Waste { get; set; }

    [JsonProperty("bulkBottleStates", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public ICollection<BottleState>? BulkBottleStates { get; set; }

    [JsonProperty("trayRfidReadStates", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public ICollection<TrayRfidRead>? TrayRfidReadStates { get; set; }

    [JsonProperty("deckValidationEventStates", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public ICollection<DeckValidationEventState>? DeckValidationEventStates { get; set; }

    [JsonProperty("tempControl", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public TempControlState? TempControl { get; set; }
}
