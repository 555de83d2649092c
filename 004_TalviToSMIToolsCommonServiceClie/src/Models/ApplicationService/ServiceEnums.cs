namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService
{
    // Enums of the Application service's models. Only the members that the code names are
    // listed; the services' full member lists are not part of this code.

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum RequestResultType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Success")]
        Success = 0,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum HealthStatus
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Unavailable")]
        Unavailable = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"Ok")]
        Ok = 1,
    }

    /// <summary>
    /// Same members as ServiceAdapters.Configuration.BatchSchemaType.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum BatchSchemaType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"SMIFlowcell")]
        SMIFlowcell = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"SMIMorphologyVisualization")]
        SMIMorphologyVisualization = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"SMIPreviewScan")]
        SMIPreviewScan = 2,
    }

    /// <summary>
    /// Schema of System.Security.SecurityRuleSet.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum SecurityRuleSet
    {
        [System.Runtime.Serialization.EnumMember(Value = @"None")]
        None = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"Level1")]
        Level1 = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"Level2")]
        Level2 = 2,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum MultibatchStatus
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum EnvironmentStatus
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum BulkReagentBottles
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum GuardType
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum InstrumentType
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum RecoveryType
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum SelfTestResult
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum TrayUserIntervention
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum SlotStateType
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum RunType
    {
    }
}
