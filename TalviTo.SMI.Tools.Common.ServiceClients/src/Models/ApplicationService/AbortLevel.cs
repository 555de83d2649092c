#pragma warning disable // Disable all warnings
#pragma warning restore
namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum AbortLevel
    {
        [System.Runtime.Serialization.EnumMember(Value = @"None")]
        None = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"Cancel")]
        Cancel = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"Abort")]
        Abort = 2,
        [System.Runtime.Serialization.EnumMember(Value = @"CancelPost")]
        CancelPost = 3,
    }
}
