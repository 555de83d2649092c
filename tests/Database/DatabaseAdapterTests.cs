/*
 * Runs DatabaseAdapter against the PostgreSQL database and against SQLite files in the test's
 * temporary folder. The tests cover clearing tables, forcing the application state with a service
 * restart, reading migration history for both database types, writing the CGS serial number,
 * creating indexes and dumping backups with pg_dump. Sql and SqliteScalar each open a fresh
 * connection, run one parameterized statement and return the first column of the first row, so
 * tests use them both to seed rows and to read counts back. Postgres, Unreachable and Sql are
 * public so that BatchReportTests can reuse them.
 */
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Options;
using Npgsql;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using TalviTo.SMI.Tools.Common.ServiceAdapters.DatabaseAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.WindowsServiceAdapter;
using TalviTo.Tests.ServiceAdapters;
using Xunit;

namespace TalviTo.Tests.Database
{
    // Needs the PostgreSQL that stubs/postgres/start.sh starts (database smi, its schema loaded).
    [CollectionDefinition("PostgreSQL", DisableParallelization = true)]
    public class PostgresCollection
    {
    }

    [Collection("PostgreSQL")]
    public class DatabaseAdapterTests : TempFolder
    {
        public const string Postgres = "Server=127.0.0.1;Port=5432;Database=smi;User Id=postgres;Password=postgres;";
        /// <summary>
        /// The port comes from TestEnvironment.FreePort() once, when the class is first used; the
        /// tests expect any connection there to fail.
        /// </summary>
        public static readonly string Unreachable = $"Server=127.0.0.1;Port={TestEnvironment.FreePort()};Database=smi;User Id=postgres;Password=postgres;";
        /// <summary>
        /// ExecuteScalar returns the first column of the first row, so count(*) comes back as a
        /// long, which is why the assertions use 1L and 0L.
        /// </summary>
        public static object Sql(string sql, params (string Name, object Value)[] args)
        {
            using (var connection = new NpgsqlConnection(Postgres))
            {
                connection.Open();
                using (var command = new NpgsqlCommand(sql, connection))
                {
                    foreach (var arg in args)
                    {
                        command.Parameters.AddWithValue(arg.Name, arg.Value);
                    }
                    return command.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Opening the connection creates cgs.db when it is missing, so the default SELECT 1 yields
        /// an empty database. Every call returns the same connection string, so later calls add to
        /// the same file.
        /// </summary>
        private string Sqlite(string sql = null, params (string Name, object Value)[] args)
        {
            var connectionString = $"Data Source={Path.Combine(Folder, "cgs.db")}";
            SqliteScalar(connectionString, sql ?? "SELECT 1", args);
            return connectionString;
        }

        private static object SqliteScalar(string connectionString, string sql, params (string Name, object Value)[] args)
        {
            using (var connection = new SqliteConnection(connectionString))
            {
                connection.Open();
                using (var command = new SqliteCommand(sql, connection))
                {
                    foreach (var arg in args)
                    {
                        command.Parameters.AddWithValue(arg.Name, arg.Value);
                    }
                    return command.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// A null settings argument means a default DatabaseSettings.
        /// </summary>
        private static DatabaseAdapter Adapter(DatabaseSettings settings = null) => new DatabaseAdapter(Options.Create(settings ?? new DatabaseSettings()));

        [Fact]
        public async Task DropTables_EmptiesEachTable_AndKeepsEveryRowWhenOneTableFails()
        {
            Sql("DELETE FROM public.\"Files\"; DELETE FROM public.\"Instruments\";");
            Sql("INSERT INTO public.\"Files\" VALUES (@a, @a, @p); INSERT INTO public.\"Instruments\" VALUES (@a, @s);", ("a", Guid.NewGuid()), ("p", "/f"), ("s", 1));
            var adapter = Adapter();

            // Files is listed first, yet it keeps its row when NoSuchTable fails, so the list is
            // cleared as a whole or not at all.
            Assert.False(await adapter.DropTables(Postgres, new List<string> { "Files", "NoSuchTable" }));
            Assert.Contains("NoSuchTable", adapter.Error);
            Assert.Equal(1L, Sql("SELECT count(*) FROM public.\"Files\""));

            Assert.True(await adapter.DropTables(Postgres, new List<string> { "Files", "Instruments" }));
            Assert.Equal(0L, Sql("SELECT count(*) FROM public.\"Files\""));
            Assert.Equal(0L, Sql("SELECT count(*) FROM public.\"Instruments\""));
        }

        [Fact]
        public async Task ForceStateChange_SetsTheStateAndRestartsTheApplicationService_OrNeitherWhenTheDatabaseIsUnreachable()
        {
            Sql("DELETE FROM public.\"Instruments\"; INSERT INTO public.\"Instruments\" VALUES (@a, @s);", ("a", Guid.NewGuid()), ("s", 1));
            TestEnvironment.StubBinFirstOnPath();
            // Stub programs come first on PATH and keep the service state in files under
            // Folder/services, which State() reads back.
            System.Environment.SetEnvironmentVariable("STUB_BIN_STATE", Folder);
            using (var standIn = new StandIn())
            {
                standIn.Settings.Services["Application"].AssumeRunning = false;
                standIn.Settings.Services["Application"].WindowsServiceName = "SMI.Application";
                var windows = new WindowsServiceAdapter(Options.Create(standIn.Settings), null, Options.Create(new NetworkCommunicationSettings()), null, null);
                // Installing the service gives it a state file, which still reads stopped after
                // the failed change below.
                windows.InstallService("SMI.Application", "Application", "/opt/a.exe");
                string State() => File.ReadAllLines(Path.Combine(Folder, "services", "SMI.Application")).Single(l => l.StartsWith("state="));

                var adapter = standIn.State(new ConnectionSettings { PostgresConnection = Unreachable }, Adapter(), windows);
                var messages = new List<string>();
                adapter.StateServiceEvent.EventOccurred += state => messages.Add(state.Message);
                // With the database unreachable, the change fails, the error arrives through
                // StateServiceEvent and the service is not started.
                Assert.False(await adapter.ForceStateChange(3));
                Assert.Contains(messages, m => m.StartsWith("Exception updating Instruments table AppState column."));
                Assert.Equal("state=stopped", State());

                // With the database reachable, AppState is written and the Application service
                // ends up running.
                Assert.True(await standIn.State(new ConnectionSettings { PostgresConnection = Postgres }, Adapter(), windows).ForceStateChange(12));
                Assert.Equal(12, Sql("SELECT \"AppState\" FROM public.\"Instruments\""));
                Assert.Equal("state=running", State());
            }
            // Clears the variable so that later tests in the same process do not inherit it.
            System.Environment.SetEnvironmentVariable("STUB_BIN_STATE", null);
        }

        [Fact]
        public async Task MigrationHistory_CosMx_MatchesTheNameAfterTheOnlyUnderscore()
        {
            // One id for each case: a plain name, a name with an extra underscore, and a name with
            // no configured entry.
            Sql("DELETE FROM public.\"__EFMigrationsHistory\"; INSERT INTO public.\"__EFMigrationsHistory\" VALUES (@a), (@b), (@c);",
                ("a", "20230101120000_AddRuns"), ("b", "20230201120000_Add_Kits"), ("c", "20230301120000_Other"));
            var settings = new DatabaseSettings
            {
                CosMxMigrationHistory = new List<MigrationHistory>
                {
                    new MigrationHistory { Name = "addruns", Version = "1.1" },
                    new MigrationHistory { Name = "Add_Kits", Version = "1.2" },
                },
            };

            // CosMx compares the text after the underscore without regard to case, so AddRuns
            // matches addruns. The id holding Add_Kits has two underscores and matches nothing,
            // even though Add_Kits is configured.
            var history = await Adapter(settings).GetMigrationHistory(Postgres, DatabaseType.CosMx);

            var only = Assert.Single(history);
            Assert.Equal("20230101120000_AddRuns", only.Name);
            Assert.Equal("1.1", only.Version);
        }

        [Fact]
        public async Task MigrationHistory_Cgs_MatchesByContainedName_AndIsEmptyWhenTheTableIsMissing()
        {
            var adapter = Adapter(new DatabaseSettings { CgsMigrationHistory = new List<MigrationHistory> { new MigrationHistory { Name = "Initial", Version = "2.0" } } });
            var empty = Sqlite();
            // The new file has no __EFMigrationsHistory table, so the result is empty and Error is
            // set.
            Assert.Empty(await adapter.GetMigrationHistory(empty, DatabaseType.Cgs));
            Assert.Contains("Exception getting Cgs database migration history", adapter.Error);

            var cgs = Sqlite("CREATE TABLE \"__EFMigrationsHistory\" (\"MigrationId\" TEXT); INSERT INTO \"__EFMigrationsHistory\" VALUES (@a), (@b)", ("a", "2022_InitialCreate"), ("b", "2023_AddKits"));
            // Cgs matches when the id contains the configured name: InitialCreate contains
            // Initial, and AddKits has no entry.
            var only = Assert.Single(await adapter.GetMigrationHistory(cgs, DatabaseType.Cgs));
            Assert.Equal("2022_InitialCreate", only.Name);
            Assert.Equal("2.0", only.Version);
        }

        [Fact]
        public async Task CgsSerialNumber_IsWrittenToDtaConfiguration_OrFailsWithoutTheTable()
        {
            var adapter = Adapter();
            var cgs = Sqlite();
            // Without a DTAConfiguration table the update fails and Error names the table.
            Assert.False(await adapter.UpdateCgsDeviceSerialNumber(cgs, "SN0001"));
            Assert.Contains("DTAConfiguration", adapter.Error);

            // Same file as cgs: one row holding OLD, which the next update replaces.
            Sqlite("CREATE TABLE DTAConfiguration (DeviceSerialNumber TEXT); INSERT INTO DTAConfiguration VALUES (@a)", ("a", "OLD"));
            Assert.True(await adapter.UpdateCgsDeviceSerialNumber(cgs, "SN0001"));
            Assert.Equal("SN0001", SqliteScalar(cgs, "SELECT DeviceSerialNumber FROM DTAConfiguration"));
        }

        [Fact]
        public async Task CgsIndexes_AreCreatedOnce_AndNoneIsKeptWhenOneFails()
        {
            var cgs = Sqlite("CREATE TABLE Kits (Name TEXT, Lot TEXT)");
            // The test edits this list after building the adapter and expects the adapter to see
            // the change.
            var kits = new TableIndex { TableName = "Kits", Indexes = new List<ColumnIndex> { new ColumnIndex { IndexName = "IX_Kits_Name", ColumnName = "Name" } } };
            var adapter = Adapter(new DatabaseSettings { CgsTableIndexesToCreate = new List<TableIndex> { kits } });
            var count = "SELECT count(*) FROM sqlite_master WHERE type = @t";

            kits.Indexes.Add(new ColumnIndex { IndexName = "IX_Kits_Missing", ColumnName = "Missing" });
            // The second index names a column that Kits lacks, so the call fails and not even
            // IX_Kits_Name is left behind.
            Assert.False(await adapter.CreateCgsIndexes(cgs));
            Assert.Equal(0L, SqliteScalar(cgs, count, ("t", "index")));

            kits.Indexes.RemoveAt(1);
            Assert.True(await adapter.CreateCgsIndexes(cgs));
            // Running again with the index already present still succeeds.
            Assert.True(await adapter.CreateCgsIndexes(cgs));
            Assert.Equal("IX_Kits_Name", SqliteScalar(cgs, "SELECT name FROM sqlite_master WHERE type = @t", ("t", "index")));
        }

        [Fact]
        public async Task BackupDatabase_DumpsThroughPgDump_ReplacingTheOldBackup_OrReportsPgDumpsError()
        {
            var old = Path.Combine(Folder, "20200101-SN1-Database-smi.sql");
            File.WriteAllText(old, "old");
            var settings = new DatabaseSettings
            {
                BackupDestination = Folder,
                PgDumpExe = "pg_dump",
                PostgresHost = "127.0.0.1",
                PostgresPort = 5432,
                PostgresUser = "postgres",
                PostgresPwd = "postgres",
                PostgresDatabase = "smi",
                TimeOut = 60000,
            };

            Assert.True(await Adapter(settings).BackupDatabase("SN1"));
            // A successful dump removes the earlier backup for the same serial number.
            Assert.False(File.Exists(old));
            // The new file name starts with the local date as yyyyMMdd, then holds the serial
            // number and the database name.
            var backup = Path.Combine(Folder, DateTime.Now.ToString("yyyyMMdd") + "-SN1-Database-smi.sql");
            // The dump holds the schema, so it includes the Batches table definition.
            Assert.Contains("CREATE TABLE public.\"Batches\"", File.ReadAllText(backup));

            settings.PostgresPwd = "wrong";
            var adapter = Adapter(settings);
            Assert.False(await adapter.BackupDatabase("SN1"));
            // With a wrong password the call fails and Error carries pg_dump's own message.
            Assert.Contains("password authentication failed", adapter.Error);
        }
    }
}
