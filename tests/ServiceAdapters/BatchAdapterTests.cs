/*
 * Drives BatchAdapter against a fresh StandIn server in each test. Files are sent as batches,
 * statuses are updated, error batches are redriven per flow cell, batch information is joined with
 * a flow cell record, and batch lists are generated on disk. Many outcomes are read from the
 * adapter's Error text, so several assertions pin exact messages. Tests share the "SMI folders"
 * collection, which xUnit runs one test at a time, because StandIn sets the process-wide SMI_HOME
 * variable.
 */
using System.IO;
using Newtonsoft.Json;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Models;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;
using Xunit;

namespace TalviTo.Tests.ServiceAdapters
{
    /// <summary>BatchAdapter's batches over HTTP against the instrument services stand-in.</summary>
    [Collection("SMI folders")]
    public class BatchAdapterTests
    {
        [Fact]
        public async Task SentFiles_MakeABatch_ActiveUntilItIsCompleted()
        {
            using (var standIn = new StandIn())
            {
                // With MaxBatchFileCount 2, three files split into batches of 2 and 1, so two ids
                // come back and the first batch holds a.csv and b.csv.
                var adapter = standIn.Batch(new BatchSettings { MaxBatchFileCount = 2 });
                Guid flowCellId = Guid.NewGuid();
                var batchIds = await adapter.SendBatchesFromFileList("smi-flowcell", flowCellId, new List<string> { "/d/a.csv", "/d/b.csv", "/d/c.csv" });
                Assert.Equal(2, batchIds.Count);
                // Both batches are active right after sending, and the comparison is ordered, so
                // the active list must follow send order.
                Assert.Equal(batchIds.Select(Guid.Parse), await adapter.GetActiveBatchIds());
                Assert.False(await adapter.AreBatchesComplete());
                // AreBatchesComplete writes the remaining count into Error, here 2 with the plural
                // wording.
                Assert.Equal("2 active batches remaining", adapter.Error);

                Batch batch = await adapter.GetBatch(Guid.Parse(batchIds[0]));
                Assert.Equal(new[] { "/d/a.csv", "/d/b.csv" }, batch.Files.Select(f => f.FullPath));
                Assert.Equal(flowCellId, batch.EntityId);
                foreach (string batchId in batchIds)
                {
                    // Marking each batch Completed empties the active set, which turns the next
                    // AreBatchesComplete true.
                    var information = await adapter.UpdateBatchInformation(new BatchQueryArgs { BatchId = Guid.Parse(batchId), Status = TransmissionStatus.Completed });
                    Assert.Equal(TransmissionStatus.Completed, information.Status);
                }
                Assert.True(await adapter.AreBatchesComplete());
            }
        }

        [Fact]
        public async Task ErrorBatches_AreReported_AndRedrivenPerFlowCell()
        {
            using (var standIn = new StandIn())
            {
                var adapter = standIn.Batch();
                Guid flowCellId = Guid.NewGuid();
                // A single file still yields one batch, whose id comes back as a string.
                Guid batchId = Guid.Parse(await adapter.SendBatchFromFileList("smi-morphology-visualization", flowCellId, new List<string> { "/d/m.tif" }));
                Batch batch = await adapter.GetBatch(batchId);
                // The status is changed on the local copy and written back through UpdateBatch, so
                // the server ends up holding an Error batch.
                batch.Status = TransmissionStatus.Error;
                await adapter.UpdateBatch(batch);

                Assert.Equal(new[] { batchId }, await adapter.GetErrorBatchIds());
                Assert.Equal(new[] { batchId }, await adapter.GetBatchReport(new BatchQueryArgs { Status = TransmissionStatus.Error }));
                // An Error batch also counts as unfinished and keeps AreBatchesComplete false,
                // with the message in the singular.
                Assert.Equal(new[] { batchId }, await adapter.GetUnfinishedBatches());
                Assert.False(await adapter.AreBatchesComplete());
                Assert.Equal("1 batch in error remaining", adapter.Error);

                // Redrive is limited to the given flow cell: an unknown id redrives 0 batches, the
                // owning id redrives 1 and moves that batch from the error list back to the active
                // list.
                Assert.Equal(0, await adapter.RedriveFlowcellErrors(Guid.NewGuid()));
                Assert.Equal(1, await adapter.RedriveFlowcellErrors(flowCellId));
                Assert.Empty(await adapter.GetErrorBatchIds());
                Assert.Equal(new[] { batchId }, await adapter.GetActiveBatchIds());
                // CompleteMultiBatch is true for the schema the flow cell's batch was sent under
                // and false for smi-preview-scan, which has no batch for it.
                Assert.True(await adapter.CompleteMultiBatch("smi-morphology-visualization", flowCellId));
                Assert.False(await adapter.CompleteMultiBatch("smi-preview-scan", flowCellId));
            }
        }

        [Fact]
        public async Task BatchInformation_TakesSlotAndFolderFromTheFlowCell()
        {
            using (var standIn = new StandIn())
            {
                var adapter = standIn.Batch();
                Guid flowCellId = Guid.NewGuid();
                Guid batchId = Guid.Parse(await adapter.SendBatchFromFileList("smi-preview-scan", flowCellId, new List<string> { "/data/Run_1/Slot2/p.tif" }));
                var file = (await adapter.GetBatch(batchId)).Files.Single();
                // The flow cell record holding the batch's file is put on the server, so
                // GetBatchInformation can take the slot and folder from it.
                standIn.Server.Put($"api/flowcells/{flowCellId}", JsonConvert.SerializeObject(new FlowCell
                {
                    FlowCellId = flowCellId, SlideId = "S", BarCode = "B", SlotNumber = 2, Files = new List<TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService.File> { file },
                }));

                var information = await adapter.GetBatchInformation(new BatchQueryArgs { BatchId = batchId });
                Assert.Equal(2, information.Slot);
                Assert.Equal(1, information.FileCount);
                Assert.Equal(flowCellId, information.FlowCellId);
                // BaseDirectory is the folder of the sent file: /data/Run_1/Slot2 from
                // /data/Run_1/Slot2/p.tif.
                Assert.Equal("/data/Run_1/Slot2", information.BaseDirectory);
            }
        }

        [Fact]
        public async Task GeneratedBatchFiles_AreTheOnesSent()
        {
            using (var standIn = new StandIn())
            {
                string root = Path.Combine(standIn.Home, "scan");
                string json = Path.Combine(standIn.Home, "batches");
                // Two files in two folders: a.tif under FOV001 and b.tif directly under root.
                Directory.CreateDirectory(Path.Combine(root, "FOV001"));
                System.IO.File.WriteAllText(Path.Combine(root, "FOV001", "a.tif"), "a");
                System.IO.File.WriteAllText(Path.Combine(root, "b.tif"), "b");
                var adapter = standIn.Batch(new BatchSettings { BatchJsonDirectory = json });
                Guid flowCellId = Guid.NewGuid();

                // For smi-preview-scan both files go into one batch. A second call on the same
                // root and BatchJsonDirectory generates 0.
                Assert.Equal(1, adapter.GenerateBatches(root, "smi-preview-scan", flowCellId.ToString()));
                Assert.Equal(0, adapter.GenerateBatches(root, "smi-preview-scan", flowCellId.ToString()));
                var batchIds = await adapter.SendBatches("smi-preview-scan");
                // The single sent batch holds both files, so this schema's batch spans the
                // subfolder as well.
                Assert.Equal(2, (await adapter.GetBatch(Guid.Parse(batchIds.Single()))).Files.Count);

                // Other schemas: one batch per folder that holds files, named by its last two folders.
                string multi = Path.Combine(standIn.Home, "multibatch");
                // A separate BatchJsonDirectory keeps earlier output out of the count. Root and
                // FOV001 each hold a file, which gives two batches.
                Assert.Equal(2, standIn.Batch(new BatchSettings { BatchJsonDirectory = multi }).GenerateBatches(root, "smi-flowcell", flowCellId.ToString()));
                Assert.True(System.IO.File.Exists(Path.Combine(multi, "scan-FOV001.txt")));
            }
        }

        [Fact]
        public async Task AMissingBatch_OrAnUnreachableService_IsAnError()
        {
            using (var standIn = new StandIn())
            {
                var adapter = standIn.Batch();
                // A 404 from the server surfaces as a plain Exception whose message ends in the
                // status name.
                var missing = await Assert.ThrowsAsync<Exception>(() => adapter.GetBatch(Guid.NewGuid()));
                Assert.Equal("Failed to get batch by id. NotFound", missing.Message);
                var batch = new Batch { BatchId = Guid.NewGuid(), SchemaName = "smi-flowcell", SchemaVersion = "1.0" };
                Assert.Equal("Failed to update batch. NotFound", (await Assert.ThrowsAsync<Exception>(() => adapter.UpdateBatch(batch))).Message);

                // Once the server stops, AreBatchesComplete returns false and sets Error instead
                // of throwing.
                standIn.Server.Stop();
                Assert.False(await adapter.AreBatchesComplete());
                Assert.NotNull(adapter.Error);
            }
        }
    }
}
