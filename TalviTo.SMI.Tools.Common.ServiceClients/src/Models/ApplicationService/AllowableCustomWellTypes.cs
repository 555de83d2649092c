using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum AllowableCustomWellTypes
    {

        [System.Runtime.Serialization.EnumMember(Value = @"A1")]
        A1 = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"A10")]
        A10 = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"B1")]
        B1 = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"B10")]
        B10 = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"C1")]
        C1 = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"C2")]
        C2 = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"C3")]
        C3 = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"C4")]
        C4 = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"C5")]
        C5 = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"C6")]
        C6 = 9,

        [System.Runtime.Serialization.EnumMember(Value = @"C7")]
        C7 = 10,

        [System.Runtime.Serialization.EnumMember(Value = @"C8")]
        C8 = 11,

        [System.Runtime.Serialization.EnumMember(Value = @"C9")]
        C9 = 12,

        [System.Runtime.Serialization.EnumMember(Value = @"C10")]
        C10 = 13,

        [System.Runtime.Serialization.EnumMember(Value = @"C11")]
        C11 = 14,

        [System.Runtime.Serialization.EnumMember(Value = @"D1")]
        D1 = 15,

        [System.Runtime.Serialization.EnumMember(Value = @"D2")]
        D2 = 16,

        [System.Runtime.Serialization.EnumMember(Value = @"D3")]
        D3 = 17,

        [System.Runtime.Serialization.EnumMember(Value = @"D4")]
        D4 = 18,

        [System.Runtime.Serialization.EnumMember(Value = @"D5")]
        D5 = 19,

        [System.Runtime.Serialization.EnumMember(Value = @"D6")]
        D6 = 20,

        [System.Runtime.Serialization.EnumMember(Value = @"D7")]
        D7 = 21,

        [System.Runtime.Serialization.EnumMember(Value = @"D8")]
        D8 = 22,

        [System.Runtime.Serialization.EnumMember(Value = @"D9")]
        D9 = 23,

        [System.Runtime.Serialization.EnumMember(Value = @"D10")]
        D10 = 24,

        [System.Runtime.Serialization.EnumMember(Value = @"D11")]
        D11 = 25,
    }
}
