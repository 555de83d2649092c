/*
 * Flat view of one batch. The Batch constructor copies ids, status, schema name, creation time and
 * file count, storing ParentId as RunId and EntityId as FlowCellId. FovCount, Slot and
 * BaseDirectory are not filled by it and keep their defaults until set.
 */
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;
using System;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.BatchAdapter
{
    public class BatchInformation
    {
        public Guid? RunId { get; set; }
        public Guid? FlowCellId { get; set; }
        public Guid? BatchId { get; set; }
        public Guid? MeridianBatchId { get; set; }
        public TransmissionStatus Status { get; set; }
        public string SchemaName { get; set; }
        public DateTime CreatedUtc { get; set; }
        public int FileCount { get; set; }
        public int FovCount { get; set; }
        public int Slot { get; set; }
        public string BaseDirectory { get; set; }

        public BatchInformation()
        { 
        }

        public BatchInformation(Batch batch)
        {
            // A null batch gives the same result as the parameterless constructor: null ids, zero
            // counts and default dates.
            if (batch != null)
            {
                BatchId = batch.BatchId;
                MeridianBatchId = batch.MeridianBatchId;
                RunId = batch.ParentId;
                FlowCellId = batch.EntityId;
                Status = batch.Status;
                SchemaName = batch.SchemaName;
                CreatedUtc = batch.CreatedUtc;
                // A null Files collection counts as zero files.
                FileCount = batch.Files != null ? batch.Files.Count : 0;
            }
        }
    }
}
