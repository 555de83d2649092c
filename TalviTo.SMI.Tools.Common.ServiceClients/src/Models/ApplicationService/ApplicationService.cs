
/*
 * Defines the JSON data-transfer types for an application service API, serialized with
 * Newtonsoft.Json: users, batches, files, multibatches, flow-cell payloads and a snapshot of
 * global instrument state. The classes hold no logic, so their attributes alone decide how each
 * property is read and written. A Required.Always member must be present and non-null in incoming
 * JSON, or deserialization throws. A DisallowNull member may be absent but not null, and a Default
 * member may be absent or null. User, Batch, File and Multibatch inherit the Auditable fields, so
 * those fields travel in the same JSON object as the derived fields.
 */
namespace TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService
{
    using System = global::System;
    /// <summary>
    /// User record that also carries the Auditable fields. UserId is a Guid marked DisallowNull
    /// with NullValueHandling.Ignore. A Guid can never be null, so it is always written, and it
    /// stays Guid.Empty when the field is missing from input.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class User : Auditable 
    {
        [global::Newtonsoft.Json.JsonProperty("userId", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid UserId { get; set; }

        /// <summary>
        /// The name strings start out null through default!. While they are null,
        /// NullValueHandling.Ignore leaves them out of written JSON, and a JSON null on input
        /// leaves them null.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("firstName", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FirstName { get; set; } = default!;

        [global::Newtonsoft.Json.JsonProperty("lastName", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LastName { get; set; } = default!;

        [global::Newtonsoft.Json.JsonProperty("username", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Username { get; set; } = default!;

    }

    /// <summary>
    /// Base class holding the creation and modification audit fields for the entity types in this
    /// namespace. Every member is a value type marked DisallowNull, so each is always written and
    /// may be missing on input. A missing field keeps its default: DateTime.MinValue for the
    /// timestamps, Guid.Empty for the user Guids and 0 for Version.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class Auditable 
    {
        /// <summary>
        /// The Utc suffix is only part of the name, because DateTime does not force UTC. After
        /// reading, the Kind depends on the serializer's date settings and on any offset in the
        /// JSON text.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("lastModifiedUtc", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime LastModifiedUtc { get; set; }

        [global::Newtonsoft.Json.JsonProperty("lastModifiedByUserGuid", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid LastModifiedByUserGuid { get; set; }

        [global::Newtonsoft.Json.JsonProperty("createdUtc", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime CreatedUtc { get; set; }

        [global::Newtonsoft.Json.JsonProperty("createdByUserGuid", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid CreatedByUserGuid { get; set; }

        /// <summary>
        /// Version is a long, so values beyond the Int32 range round-trip without loss.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("version", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public long Version { get; set; }

    }

    /// <summary>
    /// Extends FlowCellPayload with ScanPolygon. Its JSON therefore carries the flow cell id, the
    /// padding offsets and the files, plus the polygon points.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class ScanAssemblyCompletePayload : FlowCellPayload 
    {
        /// <summary>
        /// ScanPolygon starts as an empty Collection, so a fresh instance writes [] instead of
        /// failing the Always check. On input a missing scanPolygon throws. With Newtonsoft's
        /// default object creation handling, the parsed points are added to this existing
        /// collection rather than replacing it.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("scanPolygon", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required]
        public global::System.Collections.Generic.ICollection<System.Drawing.PointF> ScanPolygon { get; set; } = new global::System.Collections.ObjectModel.Collection<System.Drawing.PointF>();

    }

    /// <summary>
    /// Describes a flow cell and its files. Every member is Required.Always, so input JSON that
    /// lacks flowCellId, paddingOffsetX, paddingOffsetY or files fails to deserialize.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class FlowCellPayload 
    {
        /// <summary>
        /// The DataAnnotations Required attribute never fails on a Guid, because a value type is
        /// never null; Guid.Empty passes validation.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("flowCellId", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required]
        public System.Guid FlowCellId { get; set; }

        /// <summary>
        /// As ints, the padding offsets are always written. An input value of 0 is valid; only a
        /// missing field throws.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("paddingOffsetX", Required = global::Newtonsoft.Json.Required.Always)]
        public int PaddingOffsetX { get; set; }

        [global::Newtonsoft.Json.JsonProperty("paddingOffsetY", Required = global::Newtonsoft.Json.Required.Always)]
        public int PaddingOffsetY { get; set; }

        /// <summary>
        /// Files starts empty like ScanPolygon, so serializing a fresh payload writes an empty
        /// array. A JSON null for files throws under Always.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("files", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required]
        public global::System.Collections.Generic.ICollection<FilePayload> Files { get; set; } = new global::System.Collections.ObjectModel.Collection<FilePayload>();

    }

    /// <summary>
    /// One file reference inside a flow cell payload.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class FilePayload 
    {
        /// <summary>
        /// FilePath starts null. Serializing before it is set throws, because Always forbids
        /// writing null, and input without filePath throws as well.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("filePath", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required]
        public string FilePath { get; set; } = default!;

        /// <summary>
        /// When channelId is missing from input, ChannelId stays 0, so a 0 cannot be told apart
        /// from a missing channel.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("channelId", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int ChannelId { get; set; }

    }

    /// <summary>
    /// Result of handling a flow cell payload. Every member is optional. A missing success reads as
    /// false, and Batch and Files stay null when absent, so code reading them must allow for null.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class FlowCellPayloadResult 
    {
        [global::Newtonsoft.Json.JsonProperty("success", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Success { get; set; }

        [global::Newtonsoft.Json.JsonProperty("batch", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public Batch Batch { get; set; } = default!;

        /// <summary>
        /// Files here is a collection of File, the audited entity type, not of FilePayload.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("files", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Collections.Generic.ICollection<File> Files { get; set; } = default!;

    }

    /// <summary>
    /// Audited batch record. BatchId and Files may be absent. entityId, parentId, schemaName,
    /// schemaVersion, status and statusCreatedOn are Always, and a missing one makes
    /// deserialization throw.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class Batch : Auditable 
    {
        [global::Newtonsoft.Json.JsonProperty("batchId", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid BatchId { get; set; }

        /// <summary>
        /// This nullable Guid is omitted from output while null and, unlike BatchId, can express
        /// the absence of a value.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("meridianBatchId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? MeridianBatchId { get; set; }

        [global::Newtonsoft.Json.JsonProperty("files", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Collections.Generic.ICollection<File> Files { get; set; } = default!;

        [global::Newtonsoft.Json.JsonProperty("entityId", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required]
        public System.Guid EntityId { get; set; }

        [global::Newtonsoft.Json.JsonProperty("parentId", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required]
        public System.Guid ParentId { get; set; }

        /// <summary>
        /// SchemaName and SchemaVersion start null, so both must be set before serialization or the
        /// Always check throws.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("schemaName", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required]
        public string SchemaName { get; set; } = default!;

        [global::Newtonsoft.Json.JsonProperty("schemaVersion", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required]
        public string SchemaVersion { get; set; } = default!;

        /// <summary>
        /// StringEnumConverter writes Status as the name of the enum member rather than its number.
        /// AllowEmptyStrings has no effect here, because an enum value is never null.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("status", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        [global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
        public TransmissionStatus Status { get; set; }

        /// <summary>
        /// StatusCreatedOn is a non-nullable DateTime, so an unset instance serializes
        /// DateTime.MinValue instead of failing the Always check.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("statusCreatedOn", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required]
        public System.DateTime StatusCreatedOn { get; set; }

    }

    /// <summary>
    /// Audited record of a stored file and its transfer state.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class File : Auditable 
    {
        [global::Newtonsoft.Json.JsonProperty("fileId", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid FileId { get; set; }

        [global::Newtonsoft.Json.JsonProperty("fileName", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required]
        public string FileName { get; set; } = default!;

        [global::Newtonsoft.Json.JsonProperty("fullPath", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required]
        public string FullPath { get; set; } = default!;

        /// <summary>
        /// FileTypeId is required, while the nested FileType object and FileTypeName are optional.
        /// After reading, only the id is guaranteed to be present.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("fileTypeId", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required]
        public System.Guid FileTypeId { get; set; }

        [global::Newtonsoft.Json.JsonProperty("fileType", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public FileTypes FileType { get; set; } = default!;

        [global::Newtonsoft.Json.JsonProperty("fileTypeName", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FileTypeName { get; set; } = default!;

        /// <summary>
        /// TransferStatus uses the same string enum mapping as Batch.Status.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("transferStatus", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        [global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
        public TransmissionStatus TransferStatus { get; set; }

        /// <summary>
        /// Transfered is optional and reads as false when absent, whereas Deleted must be present
        /// in input.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("transfered", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Transfered { get; set; }

        [global::Newtonsoft.Json.JsonProperty("deleted", Required = global::Newtonsoft.Json.Required.Always)]
        public bool Deleted { get; set; }

        /// <summary>
        /// FlowCellGuid falls back to Guid.Empty and ChannelId to 0 when missing from input.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("flowCellGuid", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid FlowCellGuid { get; set; }

        [global::Newtonsoft.Json.JsonProperty("slideId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SlideId { get; set; } = default!;

        [global::Newtonsoft.Json.JsonProperty("channelId", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int ChannelId { get; set; }

    }

    /// <summary>
    /// File type lookup entry. Name must be present and non-null, while FileTypeId may be omitted
    /// and then stays Guid.Empty.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class FileTypes 
    {
        [global::Newtonsoft.Json.JsonProperty("fileTypeId", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid FileTypeId { get; set; }

        [global::Newtonsoft.Json.JsonProperty("name", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required]
        public string Name { get; set; } = default!;

    }

    /// <summary>
    /// Audited grouping of Batch records. Batches is optional and null by default, so a multibatch
    /// read without batches has a null collection, not an empty one.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class Multibatch : Auditable 
    {
        [global::Newtonsoft.Json.JsonProperty("multibatchId", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid MultibatchId { get; set; }

        [global::Newtonsoft.Json.JsonProperty("batches", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Collections.Generic.ICollection<Batch> Batches { get; set; } = default!;

        [global::Newtonsoft.Json.JsonProperty("schemaName", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required]
        public string SchemaName { get; set; } = default!;

        [global::Newtonsoft.Json.JsonProperty("schemaVersion", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required]
        public string SchemaVersion { get; set; } = default!;

        /// <summary>
        /// MultibatchStatus goes through StringEnumConverter like the other status enums and must
        /// be present in input.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("multibatchStatus", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        [global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
        public MultibatchStatus MultibatchStatus { get; set; }

    }

    /// <summary>
    /// Wraps the cycling progress of each flow cell. flowCellsProgress is Always and starts as an
    /// empty collection that reading fills in place.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class CyclingProgress 
    {
        [global::Newtonsoft.Json.JsonProperty("flowCellsProgress", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required]
        public global::System.Collections.Generic.ICollection<FlowCellProgressCycling> FlowCellsProgress { get; set; } = new global::System.Collections.ObjectModel.Collection<FlowCellProgressCycling>();

    }

    /// <summary>
    /// Adds cycle counters and completion estimates to the identity fields of FlowCellProgress.
    /// Nothing here ties a cycle number to its total, and the percent values have no range check.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class FlowCellProgressCycling : FlowCellProgress 
    {
        [global::Newtonsoft.Json.JsonProperty("countingCycleNumber", Required = global::Newtonsoft.Json.Required.Always)]
        public int CountingCycleNumber { get; set; }

        [global::Newtonsoft.Json.JsonProperty("totalCountingCycles", Required = global::Newtonsoft.Json.Required.Always)]
        public int TotalCountingCycles { get; set; }

        [global::Newtonsoft.Json.JsonProperty("reporterCycleNumber", Required = global::Newtonsoft.Json.Required.Always)]
        public int ReporterCycleNumber { get; set; }

        [global::Newtonsoft.Json.JsonProperty("totalReporterCycles", Required = global::Newtonsoft.Json.Required.Always)]
        public int TotalReporterCycles { get; set; }

        /// <summary>
        /// EstimatedCompletionTimeUtc is nullable and dropped from output while null, so written
        /// JSON may lack it.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("estimatedCompletionTimeUtc", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? EstimatedCompletionTimeUtc { get; set; }

        /// <summary>
        /// EstimatedPercentComplete must be present in input, while CalculatedPercentComplete below
        /// may be absent and then reads as 0.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("estimatedPercentComplete", Required = global::Newtonsoft.Json.Required.Always)]
        public int EstimatedPercentComplete { get; set; }

        [global::Newtonsoft.Json.JsonProperty("calculatedPercentComplete", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int CalculatedPercentComplete { get; set; }

    }

    /// <summary>
    /// Identifies a flow cell by Guid and slot, both required in input; SlideId is optional.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class FlowCellProgress 
    {
        [global::Newtonsoft.Json.JsonProperty("flowCellId", Required = global::Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.Required]
        public System.Guid FlowCellId { get; set; }

        [global::Newtonsoft.Json.JsonProperty("slot", Required = global::Newtonsoft.Json.Required.Always)]
        public int Slot { get; set; }

        [global::Newtonsoft.Json.JsonProperty("slideId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SlideId { get; set; } = default!;

    }

    /// <summary>
    /// Snapshot of instrument-wide state. Every nested state object is optional and null by
    /// default, so a reader must handle any subset of them being absent. EnvironmentStatus is a
    /// value type, so it is always written, as its enum name.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class GlobalState 
    {
        [global::Newtonsoft.Json.JsonProperty("hardwareState", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public HardwareState HardwareState { get; set; } = default!;

        [global::Newtonsoft.Json.JsonProperty("runStartState", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public RunStartState RunStartState { get; set; } = default!;

        [global::Newtonsoft.Json.JsonProperty("onDemandCleanState", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public OnDemandCleanState OnDemandCleanState { get; set; } = default!;

        [global::Newtonsoft.Json.JsonProperty("instrumentState", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public InstrumentState InstrumentState { get; set; } = default!;

        [global::Newtonsoft.Json.JsonProperty("runState", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public RunState RunState { get; set; } = default!;

        [global::Newtonsoft.Json.JsonProperty("transferState", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public TransferState TransferState { get; set; } = default!;

        [global::Newtonsoft.Json.JsonProperty("cyclingProgress", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public CyclingProgress CyclingProgress { get; set; } = default!;

        /// <summary>
        /// When environmentStatus is missing from input, the property keeps the enum's zero value.
        /// </summary>
        [global::Newtonsoft.Json.JsonProperty("environmentStatus", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        [global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
        public EnvironmentStatus EnvironmentStatus { get; set; }

    }

    /// <summary>
    /// Current hardware state: an optional processing sequence name and a HardwareStatus enum. The
    /// enum is written by name and keeps its zero value when absent from input.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.15.5.0 (NJsonSchema v10.6.6.0 (Newtonsoft.Json v13.0.0.0))")]
    public class HardwareState 
    {
        [global::Newtonsoft.Json.JsonProperty("currentProcessingSequenceName", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CurrentProcessingSequenceName { get; set; } = default!;

        [global::Newtonsoft.Json.JsonProperty("hardwareStatus", Required = global::Newtonsoft.Json.Required.DisallowNull, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        [global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
        public HardwareStatus HardwareStatus { get; set; }

    }

}
