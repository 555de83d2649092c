using System.CodeDom.Compiler;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService
{
    [GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public abstract class Module 
    {
        /// <remarks>
        /// Gets the <see cref="System.Reflection.Assembly" /> that declares this member.
        /// </remarks>
        [JsonProperty("assembly", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public Assembly Assembly { get; set; } = default!;

        /// <remarks>
        /// Gets a string representing the name of the <see cref="System.Reflection.Module" /> with the path fully qualified.
        /// </remarks>
        [JsonProperty("fullyQualifiedName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string FullyQualifiedName { get; set; } = default!;

        /// <remarks>
        /// Gets the name of the <see cref="System.Reflection.Module" />.
        /// </remarks>
        [JsonProperty("name", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; } = default!;

        /// <remarks>
        /// Gets the metadata stream version.
        /// </remarks>
        [JsonProperty("mdStreamVersion", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int MdStreamVersion { get; set; } = default!;

        /// <remarks>
        /// Gets a unique identifier for the version of this module.
        /// </remarks>
        [JsonProperty("moduleVersionId", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public System.Guid ModuleVersionId { get; set; } = default!;

        /// <remarks>
        /// Returns the name of this module's scope.
        /// </remarks>
        [JsonProperty("scopeName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string ScopeName { get; set; } = default!;

        /// <remarks>
        /// Gets a handle that represents the module.
        /// </remarks>
        [JsonProperty("moduleHandle", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public ModuleHandle ModuleHandle { get; set; } = default!;

        /// <remarks>
        /// Gets a collection that contains this module's custom attributes.
        /// </remarks>
        [JsonProperty("customAttributes", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<CustomAttributeData> CustomAttributes { get; set; } = default!;

        /// <remarks>
        /// Returns a value that identifies this module in Metadata.
        /// </remarks>
        [JsonProperty("metadataToken", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int MetadataToken { get; set; } = default!;
    }
    [GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public abstract class Assembly 
    {
        /// <remarks>
        /// Gets a collection of the types defined in this assembly.
        /// </remarks>
        [JsonProperty("definedTypes", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<string> DefinedTypes { get; set; } = default!;

        /// <remarks>
        /// Gets a collection that contains the publicly visible types that are forwarded by this assembly.
        /// </remarks>
        [JsonProperty("exportedTypes", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<string> ExportedTypes { get; set; } = default!;

        /// <remarks>
        /// Gets the URI that represents the codebase.
        /// </remarks>
        [JsonProperty("codeBase", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string? CodeBase { get; set; }

        #nullable disable
        /// <remarks>
        /// Gets the entry point of this assembly.
        /// </remarks>
        [JsonProperty("entryPoint", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public MethodInfo? EntryPoint { get; set; }
        #nullable restore

        /// <remarks>
        /// Gets the display name of the assembly.
        /// </remarks>
        [JsonProperty("fullName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string? FullName { get; set; }

        /// <remarks>
        /// Gets the CLR version stored in the manifest of this assembly.
        /// </remarks>
        [JsonProperty("imageRuntimeVersion", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string ImageRuntimeVersion { get; set; } = default!;

        /// <remarks>
        /// Gets a value that indicates whether the current Assembly was generated dynamically in the current process by using reflection emit.
        /// </remarks>
        [JsonProperty("isDynamic", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsDynamic { get; set; } = default!;

        /// <remarks>
        /// Gets the location of the loaded file that caused the <see cref="System.Reflection.Assembly" /> to be loaded.
        /// </remarks>
        [JsonProperty("location", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string Location { get; set; } = default!;

        /// <remarks>
        /// Gets a value that indicates whether this <see cref="System.Reflection.Assembly" /> was loaded into the reflection-only context.
        /// </remarks>
        [JsonProperty("reflectionOnly", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool ReflectionOnly { get; set; } = default!;

        /// <remarks>
        /// Indicates whether this assembly was loaded in collectible load context.
        /// </remarks>
        [JsonProperty("isCollectible", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsCollectible { get; set; } = default!;

        /// <remarks>
        /// Gets a value that indicates whether this assembly is fully trusted (Added only for .NET Framework compatibility).
        /// </remarks>
        [JsonProperty("isFullyTrusted", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsFullyTrusted { get; set; } = default!;

        /// <remarks>
        /// Gets a collection that contains this assembly's custom attributes.
        /// </remarks>
        [JsonProperty("customAttributes", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<CustomAttributeData> CustomAttributes { get; set; } = default!;

        /// <remarks>
        /// Gets the URI, including escape characters, that represents the codebase.
        /// </remarks>
        [JsonProperty("escapedCodeBase", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string EscapedCodeBase { get; set; } = default!;

        /// <remarks>
        /// Gets the module that contains the current assembly manifest.
        /// </remarks>
        [JsonProperty("manifestModule", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public Module ManifestModule { get; set; } = default!;

        /// <remarks>
        /// Gets a collection of the modules in this assembly.
        /// </remarks>
        [JsonProperty("modules", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<Module> Modules { get; set; } = default!;

        /// <summary>
        /// Gets a value that indicates whether the assembly was loaded into the global assembly cache.
        /// </summary>
        [JsonProperty("globalAssemblyCache", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]

        [System.Obsolete("The Global Assembly Cache is not supported.")]
        public bool GlobalAssemblyCache { get; set; } = default!;

        [JsonProperty("hostContext", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public long HostContext { get; set; } = default!;

        /// <remarks>
        /// Gets a value that indicates the security rule set that is active for this assembly in the current application domain (Added only for .NET Framework compatibility).
        /// </remarks>
        [JsonProperty("securityRuleSet", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public SecurityRuleSet SecurityRuleSet { get; set; } = default!;
    }
    /// <summary>
    /// Contains information that describes a reference to a custom attribute that was applied to a reflection element.
    /// </summary>
    [GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class CustomAttributeData 
    {
        /// <remarks>
        /// Gets the custom attribute type.
        /// </remarks>
        [JsonProperty("attributeType", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string AttributeType { get; set; } = default!;

        /// <remarks>
        /// Gets the constructor for the custom attribute.
        /// </remarks>
        [JsonProperty("constructor", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public ConstructorInfo Constructor { get; set; } = default!;

        /// <remarks>
        /// Gets the constructor arguments for the custom attribute.
        /// </remarks>
        [JsonProperty("constructorArguments", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<CustomAttributeTypedArgument> ConstructorArguments { get; set; } = default!;

        /// <remarks>
        /// Gets the named arguments for the custom attribute.
        /// </remarks>
        [JsonProperty("namedArguments", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<CustomAttributeNamedArgument> NamedArguments { get; set; } = default!;
    }
    [GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public abstract class ConstructorInfo : MethodBase 
    {
        [JsonProperty("memberType", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        
        public MemberTypes MemberType { get; set; } = default!;
    }
    /// <summary>
    /// Represents an argument of a <see cref="System.Reflection.CustomAttributeData" /> object.
    /// </summary>
    [GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class CustomAttributeTypedArgument 
    {
        /// <remarks>
        /// Gets the type of the current <see cref="System.Reflection.CustomAttributeTypedArgument" /> object.
        /// </remarks>
        [JsonProperty("argumentType", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string ArgumentType { get; set; } = default!;

        #nullable disable
        /// <remarks>
        /// Gets the value of the current <see cref="System.Reflection.CustomAttributeTypedArgument" /> object.
        /// </remarks>
        [JsonProperty("value", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public object? Value { get; set; }
        #nullable restore
    }
    /// <summary>
    /// Represents a named argument of a <see cref="System.Reflection.CustomAttributeData" /> object.
    /// </summary>
    [GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class CustomAttributeNamedArgument 
    {
        /// <remarks>
        /// Gets the <see cref="System.Reflection.FieldInfo" /> or <see cref="System.Reflection.PropertyInfo" /> that identifies the field or property that is initialized.
        /// </remarks>
        [JsonProperty("memberInfo", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public MemberInfo MemberInfo { get; set; } = default!;

        /// <remarks>
        /// Gets a <see cref="System.Reflection.CustomAttributeTypedArgument" /> structure that can be used to inspect the argument that was applied to the named member.
        /// </remarks>
        [JsonProperty("typedValue", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public CustomAttributeTypedArgument TypedValue { get; set; } = default!;

        /// <remarks>
        /// Gets the name of the field or property that is initialized by this named argument.
        /// </remarks>
        [JsonProperty("memberName", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public string MemberName { get; set; } = default!;

        /// <remarks>
        /// Gets a value that indicates whether the named argument is a field.
        /// </remarks>
        [JsonProperty("isField", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsField { get; set; } = default!;
    }
    [GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class ModuleHandle 
    {
        /// <remarks>
        /// Gets the metadata stream version for the module.
        /// </remarks>
        [JsonProperty("mdStreamVersion", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
        public int MdStreamVersion { get; set; } = default!;
    }
}
