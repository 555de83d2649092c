using System.CodeDom.Compiler;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService
{
    [GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public abstract class MethodBase : MemberInfo
    {
        /// <remarks>
        /// Returns the method implementation flags.
        /// </remarks>
        [JsonProperty("methodImplementationFlags", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        
        public MethodImplAttributes MethodImplementationFlags { get; set; } = default!;

        /// <remarks>
        /// Returns a value that identifies the calling conventions for this member.
        /// </remarks>
        [JsonProperty("callingConvention", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        
        public CallingConventions CallingConvention { get; set; } = default!;

        /// <remarks>
        /// Gets a value indicating whether the method is abstract.
        /// </remarks>
        [JsonProperty("isAbstract", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsAbstract { get; set; } = default!;

        /// <remarks>
        /// Gets a value indicating whether the method is a constructor.
        /// </remarks>
        [JsonProperty("isConstructor", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsConstructor { get; set; } = default!;

        /// <remarks>
        /// Gets a value indicating whether this method is <see langword="final" />.
        /// </remarks>
        [JsonProperty("isFinal", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsFinal { get; set; } = default!;

        [JsonProperty("isHideBySig", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsHideBySig { get; set; } = default!;

        /// <remarks>
        /// Gets a value indicating whether this method has a special name.
        /// </remarks>
        [JsonProperty("isSpecialName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsSpecialName { get; set; } = default!;

        /// <remarks>
        /// Gets a value indicating whether this member is static.
        /// </remarks>
        [JsonProperty("isStatic", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsStatic { get; set; } = default!;

        /// <remarks>
        /// Gets a value indicating whether the attributes for this method contains MethodAttributes.Virtual.
        /// </remarks>
        [JsonProperty("isVirtual", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsVirtual { get; set; } = default!;

        /// <remarks>
        /// Gets a value indicating whether this method can be called by other classes in the same assembly.
        /// </remarks>
        [JsonProperty("isAssembly", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsAssembly { get; set; } = default!;

        /// <remarks>
        /// Gets a value that indicates whether visibility of this method is described by MethodAttributes.Family; that is, the method is visible only within its class and derived classes.
        /// </remarks>
        [JsonProperty("isFamily", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsFamily { get; set; } = default!;

        /// <remarks>
        /// Gets a value that indicates whether visibility of this method is described by MethodAttributes.FamANDAssem; that is, the method can be called by derived classes, but only if they are also in the same assembly.
        /// </remarks>
        [JsonProperty("isFamilyAndAssembly", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsFamilyAndAssembly { get; set; } = default!;

        /// <remarks>
        /// Gets a value that indicates whether visibility of this method is described by MethodAttributes.FamORAssem; that is, the method can be called by derived classes wherever they are, and by classes in the same assembly.
        /// </remarks>
        [JsonProperty("isFamilyOrAssembly", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsFamilyOrAssembly { get; set; } = default!;

        /// <remarks>
        /// Gets a value that indicates whether this method is private.
        /// </remarks>
        [JsonProperty("isPrivate", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsPrivate { get; set; } = default!;

        /// <remarks>
        /// Gets a value indicating whether this method is public.
        /// </remarks>
        [JsonProperty("isPublic", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsPublic { get; set; } = default!;

        /// <remarks>
        /// Gets a value that indicates whether this object represents a generic method created from a generic method definition.
        /// </remarks>
        [JsonProperty("isConstructedGenericMethod", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsConstructedGenericMethod { get; set; } = default!;

        /// <remarks>
        /// Gets a value indicating whether the method is generic.
        /// </remarks>
        [JsonProperty("isGenericMethod", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsGenericMethod { get; set; } = default!;

        /// <remarks>
        /// Gets a value indicating whether the current method is a generic method definition.
        /// </remarks>
        [JsonProperty("isGenericMethodDefinition", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsGenericMethodDefinition { get; set; } = default!;

        /// <remarks>
        /// Gets a value that indicates whether the current generic method or generic type contains unassigned generic type parameters.
        /// </remarks>
        [JsonProperty("containsGenericParameters", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool ContainsGenericParameters { get; set; } = default!;

        /// <remarks>
        /// Gets a value that indicates whether the current <see cref="System.Reflection.MethodBase" /> is security-critical or security-safe-critical at the current trust level, and therefore can perform critical operations.
        /// </remarks>
        [JsonProperty("isSecurityCritical", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsSecurityCritical { get; set; } = default!;

        /// <remarks>
        /// Gets a value that indicates whether the current <see cref="System.Reflection.MethodBase" /> is security-safe-critical by default.
        /// </remarks>
        [JsonProperty("isSecuritySafeCritical", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsSecuritySafeCritical { get; set; } = default!;

        /// <remarks>
        /// Gets a value that indicates whether the current method or constructor is transparent at the current trust level, and therefore cannot perform critical operations.
        /// </remarks>
        [JsonProperty("isSecurityTransparent", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsSecurityTransparent { get; set; } = default!;
    }
}
