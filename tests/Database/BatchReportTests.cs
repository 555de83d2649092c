/*
 * Checks the database reports of BatchAdapter against the shared PostgreSQL database, using Sql,
 * Postgres and Unreachable from DatabaseAdapterTests through the static import. Each test reseeds
 * the tables with Batches(), builds the adapter with Adapter(), then reads one report: batch
 * counts per status, time to complete, errors, a file lookup or Hangfire queue counts. Given the
 * unreachable connection string, a report returns an empty list and sets Error instead of
 * throwing. The PostgreSQL collection keeps these tests from overlapping other tests that rewrite
 * the same tables.
 */
using Hangfire;
using Hangfire.Common;
using Hangfire.InMemory;
using Hangfire.States;
using Microsoft.Extensions.Options;
using TalviTo.SMI.Tools.Common.APIVersion;
using TalviTo.SMI.Tools.Common.ServiceAdapters.AuthClientAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.BatchAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using TalviTo.SMI.Tools.Common.ServiceClients.AppState;
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;
using Xunit;
using static TalviTo.Tests.Database.DatabaseAdapterTests;

namespace TalviTo.Tests.Database
{
    [Collection("PostgreSQL")]
    public class BatchReportTests
    {
        /// <summary>
        /// One run and one flow cell for the whole class; every seeded batch carries both, so the
        /// reports can be checked against them.
        /// </summary>
        private static readonly Guid Run = Guid.NewGuid();
        private static readonly Guid FlowCell = Guid.NewGuid();

        // The reports need no HTTP service: the Application service's address is a closed port.
        private static BatchAdapter Adapter()
        {
            var services = new SMIServicesSettings
            {
                Services = new Dictionary<string, SMIWindowsService>
                {
                    ["Application"] = new SMIWindowsService { Name = "Application", BaseUrl = "http://127.0.0.1:1/", ApiScope = "api.ads" },
                },
            };
            var api = new CosMxServiceAdapter14();
            var auth = new AuthClientAdapter(Options.Create(new OidcSettings()), null, api);
            return new BatchAdapter(Options.Create(services), api, auth, new AppStateEnumVersion14(), Options.Create(new BatchSettings()), null);
        }

        // Three batches of one run: two in error (the newer with two files), one completed.
        private static (Guid OldError, Guid NewError, Guid Completed) Batches()
        {
            // Starting from empty tables makes counts and orders depend only on the rows inserted
            // below.
            Sql("DELETE FROM public.\"BatchesFiles\"; DELETE FROM public.\"Batches\"; DELETE FROM public.\"Files\";");
            var ids = (Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid());
            // Each batch row holds its id, a second id that only B has (set to its own id), flow
            // cell, run, type, status code, a later time given twice, and the creation time. A was
            // created one hour before its later time, B thirty minutes before and C ten minutes
            // before, and A, B and C fall on successive days. In BatchesFiles the first column is
            // the batch, so B has two rows, C one and A none.
            Sql("INSERT INTO public.\"Batches\" VALUES "
                + "(@a, NULL, @f, @r, @scan, @error, @a1, @a1, @a0),"
                + "(@b, @b, @f, @r, @scan, @error, @b1, @b1, @b0),"
                + "(@c, NULL, @f, @r, @run, @completed, @c1, @c1, @c0);"
                + "INSERT INTO public.\"BatchesFiles\" VALUES (@b, @a), (@b, @c), (@c, @a);",
                ("a", ids.Item1), ("b", ids.Item2), ("c", ids.Item3), ("f", FlowCell), ("r", Run), ("scan", "Scan"), ("run", "Run"), ("error", 7), ("completed", 4),
                ("a0", new DateTime(2026, 1, 1, 10, 0, 0)), ("a1", new DateTime(2026, 1, 1, 11, 0, 0)), ("b0", new DateTime(2026, 1, 2, 10, 0, 0)),
                ("b1", new DateTime(2026, 1, 2, 10, 30, 0)), ("c0", new DateTime(2026, 1, 3, 10, 0, 0)), ("c1", new DateTime(2026, 1, 3, 10, 10, 0)));
            return ids;
        }

        [Fact]
        public async Task StatusReport_CountsBatchesPerStatusAndRun_AndIsEmptyWhenTheDatabaseIsUnreachable()
        {
            Batches();
            var adapter = Adapter();

            var report = await adapter.GetBatchStatusReport(Postgres);

            // Rows are grouped by status code in ascending order: code 4, named Completed, holds
            // C, and code 7, named Error, holds A and B.
            Assert.Equal(new[] { "4 Completed 1", "7 Error 2" }, report.Select(r => $"{r.Status} {r.Type} {r.Count}"));
            Assert.All(report, r => Assert.Equal(Run, r.RunId));

            // With the same adapter and an unreachable server, the report is empty and Error
            // starts with the exception message prefix.
            Assert.Empty(await adapter.GetBatchStatusReport(Unreachable));
            Assert.StartsWith("Exception getting batch status report.", adapter.Error);
        }

        [Fact]
        public async Task TimeToCompleteReport_GivesFilesAndAge_OldestFirst()
        {
            var batches = Batches();

            var report = await Adapter().BatchTimeToCompleteReport(Postgres);

            Assert.Equal(new[] { batches.OldError, batches.NewError, batches.Completed }, report.Select(r => r.BatchId.Value));
            // Each Age is the later time minus the creation time: one hour for A, thirty minutes
            // for B and ten minutes for C.
            Assert.Equal(new[] { "01:00:00", "00:30:00", "00:10:00" }, report.Select(r => r.Age));
            // File counts follow the BatchesFiles rows: A has none, B two and C one.
            Assert.Equal(new[] { 0, 2, 1 }, report.Select(r => r.FileCount));
            // Only B has the second id set, and its status time is the later time inserted for it.
            Assert.Equal(batches.NewError, report[1].MeridianBatchId);
            Assert.Equal(new DateTime(2026, 1, 2, 10, 30, 0), report[1].StatusCreatedOnUtc);
        }

        [Fact]
        public async Task ErrorReport_ListsOnlyErrorBatches_NewestFirst()
        {
            var batches = Batches();

            var report = await Adapter().GetBatchErrorReport(Postgres);

            // Only the two batches with status 7 appear, B before A because B was created later.
            Assert.Equal(new[] { batches.NewError, batches.OldError }, report.Select(r => r.BatchId.Value));
            Assert.All(report, r => Assert.Equal(TransmissionStatus.Error, r.Status));
            Assert.Equal(2, report[0].FileCount);
            Assert.Equal(Run, report[0].RunId);
            Assert.Equal(FlowCell, report[0].FlowCellId);
            Assert.Equal(new DateTime(2026, 1, 2, 10, 0, 0), report[0].CreatedUtc);
        }

        [Fact]
        public async Task HasFile_OnlyForThatFlowCellAndPath()
        {
            Batches();
            Sql("INSERT INTO public.\"Files\" VALUES (@a, @f, @p);", ("a", Guid.NewGuid()), ("f", FlowCell), ("p", "/data/Run_1/a.tiff"));
            var adapter = Adapter();

            Assert.True(await adapter.QueryDatabaseHasFile(Postgres, FlowCell, "/data/Run_1/a.tiff"));
            Assert.False(await adapter.QueryDatabaseHasFile(Postgres, FlowCell, "/data/Run_1/b.tiff"));
            // A match needs both the flow cell and the exact path; either one alone is not enough.
            Assert.False(await adapter.QueryDatabaseHasFile(Postgres, Guid.NewGuid(), "/data/Run_1/a.tiff"));
        }

        [Fact]
        public async Task HangfireQueueReport_CountsTheCallersJobStorage_AndIsEmptyWithoutOne()
        {
            var adapter = Adapter();
            JobStorage.Current = null;
            // The connection string is the same in both calls, so the report depends on
            // JobStorage.Current: with none set, the report is empty and Error is set.
            Assert.Empty(await adapter.HangfireQueueReport(Postgres));
            Assert.StartsWith("Exception getting hangfire queue report.", adapter.Error);

            var storage = new InMemoryStorage();
            // No filters: the default retry filter would turn the failed job into a scheduled one.
            var client = new BackgroundJobClient(storage, new JobFilterCollection());
            client.Create(Job.FromExpression(() => Console.WriteLine("queued")), new EnqueuedState("default"));
            // Two jobs in different queues are counted together as Enqueued 2.
            client.Create(Job.FromExpression(() => Console.WriteLine("queued")), new EnqueuedState("critical"));
            client.Create(Job.FromExpression(() => Console.WriteLine("later")), new ScheduledState(TimeSpan.FromHours(1)));
            client.Create(Job.FromExpression(() => Console.WriteLine("failed")), new FailedState(new InvalidOperationException()));
            JobStorage.Current = storage;

            var report = await adapter.HangfireQueueReport(Postgres);

            // All six state counts appear in this fixed order, zeros included, and the labels are
            // compared exactly as the adapter emits them.
            Assert.Equal(new[] { "Enqueued 2", "Scheduled 1", "Processing 0", "Suceeded 0", "Failed 1", "Deleted 0" },
                report.Select(q => $"{q.QueueName} {q.QueueCount}"));
        }
    }
}
