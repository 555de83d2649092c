/*
 * Contract for batch operations. It lists active, errored or unfinished batch ids, reads and
 * updates single batches, and builds report rows from a database connection string. It also
 * generates batches from a path, sends them by schema type, and re-drives a flow cell's errors.
 * Error and BatchEvent are exposed as settable state next to the calls.
 */
using TalviTo.SMI.Common.ServiceAdapters.Events;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Models;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.BatchAdapter
{
    public interface IBatchAdapter
    {
        string Error { get; set; }
        BaseEvent BatchEvent { get; set; }
        Task<List<Guid>> GetActiveBatchIds(bool workRequested = false);
        Task<List<Guid>> GetErrorBatchIds();
        Task<List<Guid>> GetUnfinishedBatches();
        Task<bool> AreBatchesComplete();
        Task<List<BatchStatus>> GetBatchStatusReport(string connectionString);
        Task<List<BatchTimeToComplete>> BatchTimeToCompleteReport(string connectionString);
        Task<List<HangfireQueue>> HangfireQueueReport(string connectionString);
        /// <summary>
        /// The only synchronous member that works on batches; it returns an int rather than a task.
        /// </summary>
        int GenerateBatches(string path, string schemaType, string flowcellId);
        Task<List<string>> SendBatches(string schemaType);
        /// <summary>
        /// Takes the same schema, flow cell and file list as SendBatchFromFileList below, but
        /// returns a list of strings instead of one string.
        /// </summary>
        Task<List<string>> SendBatchesFromFileList(string schemaType, Guid flowcellId, List<string> batchFiles);
        Task<string> SendBatchFromFileList(string schemaType, Guid flowcellId, List<string> batchFiles);
        Task<bool> QueryDatabaseHasFile(string connectionString, Guid flowcellId, string filePath);
        Task<bool> CompleteMultiBatch(string schemaType, Guid flowCellId);
        /// <summary>
        /// Batch is spelled out in full here, while UpdateBatch uses the name imported by the using
        /// directive; both refer to the same ApplicationService model.
        /// </summary>
        Task<Common.ServiceClients.Models.ApplicationService.Batch> GetBatch(Guid batchId);
        Task<Batch> UpdateBatch(Common.ServiceClients.Models.ApplicationService.Batch batch);
        Task<List<BatchInformation>> GetBatchErrorReport(string connectionString);
        Task<BatchInformation> GetBatchInformation(BatchQueryArgs args);
        Task<BatchInformation> UpdateBatchInformation(BatchQueryArgs args);
        Task<List<Guid>> GetBatchReport(BatchQueryArgs args);
        Task<int> RedriveFlowcellErrors(Guid flowCellId);
    }
}
