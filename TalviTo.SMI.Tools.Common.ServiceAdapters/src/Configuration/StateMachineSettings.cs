/*
 * Settings classes for the state machine: named allowable triggers and queries, tray and bottle
 * RFID entries, and the data drive used for state recovery.
 */
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration
{
    public class StateMachineSettings
    {
       
        public Dictionary<string, StateTrigger> AllowableStateTriggers { get; set; }

       
        public Dictionary<string, StateQuery> AllowableStateQueries { get; set; }

        public TrayRfidRead CleaningTrayRfid { get; set; }

        public TrayRfidRead RemoveTrayRfid { get; set; }

        public List<BottleState> RemoveBottleRfids { get; set; }
       
        public List<BottleState> LoadBottleRfids { get; set; }
        
    }

    public class StateTrigger
    {
        public string Trigger { get; set; }
    }

    public class StateQuery
    {
        public string Query { get; set; }
    }
    
    public class StateRecoverySettings
    {       
        /// <summary>
        /// Defaults to the root of drive D when configuration supplies no value.
        /// </summary>
        public string RootDataDrive { get; set; } = $"D:\\";
    }
}
