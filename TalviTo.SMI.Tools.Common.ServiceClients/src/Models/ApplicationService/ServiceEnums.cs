namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService
{
    // Enums of the Application service's models. Only the members that the code names are
    // listed; the services' full member lists are not part of this code.

    public enum RequestResultType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Success")]
        Success = 0,
    }

    public enum HealthStatus
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Unavailable")]
        Unavailable = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"Ok")]
        Ok = 1,
    }

    public enum BatchSchemaType
    {
    }

    /// <summary>
    /// Schema of System.Security.SecurityRuleSet.
    /// </summary>
    public enum SecurityRuleSet
    {
    }

    public enum MultibatchStatus
    {
    }

    public enum EnvironmentStatus
    {
    }

    public enum BulkReagentBottles
    {
    }

    public enum GuardType
    {
    }

    public enum InstrumentType
    {
    }

    public enum RecoveryType
    {
    }

    public enum SelfTestResult
    {
    }

    public enum TrayUserIntervention
    {
    }

    public enum SlotStateType
    {
    }

    public enum RunType
    {
    }
}
