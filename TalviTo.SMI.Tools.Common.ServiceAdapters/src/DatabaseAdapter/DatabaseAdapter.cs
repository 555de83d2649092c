/*
 * Runs maintenance jobs against two databases: a PostgreSQL one reached through Npgsql, called
 * CosMx, and a SQLite one through Microsoft.Data.Sqlite, called Cgs. Most methods open their own
 * connection from the string passed in, work inside a transaction, and commit only when every
 * statement succeeds; BackupDatabase instead runs pg_dump with values from the injected
 * DatabaseSettings. Several methods report progress through DatabaseEvent with a DoWorkState.
 * Failure is returned as false, or a possibly partial list, with Error holding the message.
 * Methods share only settings, the event and Error, so they can be called in any order.
 */
namespace TalviTo.SMI.Tools.Common.ServiceAdapters.DatabaseAdapter
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Threading.Tasks;
    using Microsoft.Data.Sqlite;
    using Microsoft.Extensions.Options;
    using Npgsql;
    using TalviTo.SMI.Common.ServiceAdapters.Models;
    using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
    using TalviTo.SMI.Tools.Common.ServiceAdapters.Events;

    /// <summary>
    /// The DatabaseAdapter.
    /// </summary>
    public class DatabaseAdapter : IDatabaseAdapter
    {
        /// <summary>
        /// Captured once from the injected options in the constructor and read by the index,
        /// migration and backup methods.
        /// </summary>
        private DatabaseSettings databaseSettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseAdapter"/> class.
        /// </summary>
        /// <param name="databaseSettings">The databaseSettings<see cref="IOptions{DatabaseSettings}"/>.</param>
        public DatabaseAdapter(
            IOptions<DatabaseSettings> databaseSettings)
        {
            // Created here so every method can trigger it without a null check; callers subscribe
            // to it or replace it through the setter.
            this.DatabaseEvent = new DatabaseEvent();
            this.databaseSettings = databaseSettings.Value;
        }

        /// <summary>
        /// Gets or sets the Error.
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// Gets or sets the DatabaseEvent.
        /// </summary>
        public DatabaseEvent DatabaseEvent { get; set; }

        /// <summary>
        /// The DropTables.
        /// </summary>
        /// <param name="connectionString">The connectionString<see cref="string"/>.</param>
        /// <param name="tables">The tables<see cref="List{string}"/>.</param>
        /// <returns>The <see cref="Task{bool}"/>.</returns>
        public async Task<bool> DropTables(string connectionString, List<string> tables)
        {
            // Deletes every row from each listed table in the public schema within one
            // transaction, keeping the tables themselves. A null tables list throws inside this
            // try and lands in the outer catch with the dropping Tables message.
            try
            {
                // Open the PSQL connection.
                using (var connection = new NpgsqlConnection(connectionString))
                {
                    connection.Open();

                    // Start a transaction
                    var transaction = connection.BeginTransaction();

                    // Tables are processed in list order; if one fails, the rollback also restores
                    // rows deleted from earlier tables, e.g. for [A, B] with B failing, A keeps
                    // its rows.
                    foreach (var tableName in tables)
                    {
                        // Execute SQL command
                        var commandString = $"DELETE FROM public.\"{tableName?.Replace("\"", "\"\"")}\";";

                        using (var command = new NpgsqlCommand(commandString, connection, transaction))
                        {
                            try
                            {
                                command.ExecuteNonQuery();
                            }
                            catch (Exception ex)
                            {
                                // Rolling back before returning keeps the deletes all-or-nothing;
                                // the using block then closes the connection. No DatabaseEvent is
                                // raised on this path.
                                await transaction.RollbackAsync();
                                this.Error = "Exception deleting records from table " + tableName + ". " + ex.Message;
                                return false;
                            }
                        }
                    }

                    // Reached only when every DELETE succeeded; an empty list commits an empty
                    // transaction and returns true.
                    await transaction.CommitAsync();
                }

                return true;
            }
            catch (Exception ex)
            {
                this.Error = "Exception dropping Tables. " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// The UpdateInstrumentAppState.
        /// </summary>
        /// <param name="connectionString">The connectionString<see cref="string"/>.</param>
        /// <param name="appState">The appState<see cref="int"/>.</param>
        /// <returns>The <see cref="Task{bool}"/>.</returns>
        public async Task<bool> UpdateInstrumentAppState(string connectionString, int appState)
        {
            var tableName = "Instruments";
            var columnName = "AppState";
            try
            {
                // Open the PSQL connection.
                using (var connection = new NpgsqlConnection(connectionString))
                {
                    connection.Open();

                    // Start a transaction
                    var transaction = connection.BeginTransaction();

                    // No WHERE clause: every row of Instruments gets the new AppState. The value
                    // is bound as a parameter, while the table and column names are fixed
                    // literals. Zero affected rows still counts as success.
                    var commandString = $"UPDATE public.\"{tableName}\" SET \"{columnName}\" = @newAppState;";
                    using (var command = new NpgsqlCommand(commandString, connection, transaction))
                    {
                        command.Parameters.AddWithValue("@newAppState", appState);
                        try
                        {
                            command.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            // Undo before reporting so the update is all-or-nothing; unlike the
                            // SQLite methods, this one raises no DatabaseEvent on failure.
                            await transaction.RollbackAsync();
                            this.Error = "Exception updating records from table " + tableName + ". " + ex.Message;
                            return false;
                        }
                    }

                    await transaction.CommitAsync();
                }

                return true;
            }
            catch (Exception ex)
            {
                // Reached when opening the connection, starting the transaction or committing
                // fails, e.g. with a bad connection string.
                this.Error = $"Exception updating {tableName} table {columnName} column. {ex.Message}";
                return false;
            }
        }

        /// <summary>
        /// The UpdateCgsDeviceSerialNumber.
        /// </summary>
        /// <param name="connectionString">The connectionString<see cref="string"/>.</param>
        /// <param name="serialNumber">The serialNumber<see cref="string"/>.</param>
        /// <returns>The <see cref="Task{bool}"/>.</returns>
        public async Task<bool> UpdateCgsDeviceSerialNumber(string connectionString, string serialNumber)
        {
            // One DoWorkState instance is reused and triggered again for each message in this
            // method, so a listener that keeps the reference sees its Message and LogEventType
            // change later.
            var doWorkState = new DoWorkState { LogEventType = LogEventType.Info };
            doWorkState.LogEventType = LogEventType.Info;
            doWorkState.Message = "Updating CGS Device Serial Number";
            this.DatabaseEvent.TriggerEvent(doWorkState);

            var tableName = "DTAConfiguration";
            var columnName = "DeviceSerialNumber";
            // Also unfiltered: every DTAConfiguration row gets the serial number, which is bound
            // as a parameter. The success message reports how many rows were touched, 0 if the
            // table is empty.
            var commandString = $"UPDATE {tableName} SET {columnName} = @newSerialNumber";
            try
            {
                // Open the Microsoft.Data.Sqlite connection.
                using (var connection = new SqliteConnection(connectionString))
                {
                    connection.Open();

                    // Start a transaction
                    using (var transaction = connection.BeginTransaction())
                    {
                        using (var command = new SqliteCommand(commandString, connection, transaction))
                        {
                            command.Parameters.AddWithValue("@newSerialNumber", serialNumber);
                            try
                            {
                                var rowCount = command.ExecuteNonQuery();

                                doWorkState.LogEventType = LogEventType.Info;
                                doWorkState.Message = $"Successfully updated {rowCount} records from table {tableName}";
                                this.DatabaseEvent.TriggerEvent(doWorkState);
                            }
                            catch (Exception ex)
                            {
                                transaction.Rollback();
                                this.Error = "Exception updating records from table " + tableName + ". " + ex.Message;
                                doWorkState.LogEventType = LogEventType.Error;
                                doWorkState.Message = this.Error;
                                this.DatabaseEvent.TriggerEvent(doWorkState);
                                return false;
                            }
                        }

                        // The commit follows the success event, so listeners hear of success
                        // before the change is committed; a failing commit lands in the outer
                        // catch.
                        transaction.Commit();
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // Covers failures outside the command itself: opening the connection, or beginning
                // or committing the transaction.
                this.Error = $"Exception updating {tableName} table {columnName} column. {ex.Message}";
                doWorkState.LogEventType = LogEventType.Error;
                doWorkState.Message = this.Error;
                this.DatabaseEvent.TriggerEvent(doWorkState);
                return false;
            }
        }

        /// <summary>
        /// The CreateCgsIndexes.
        /// </summary>
        /// <param name="connectionString">The connectionString<see cref="string"/>.</param>
        /// <returns>The <see cref="Task{bool}"/>.</returns>
        public async Task<bool> CreateCgsIndexes(string connectionString)
        {
            var doWorkState = new DoWorkState { LogEventType = LogEventType.Info };
            doWorkState.LogEventType = LogEventType.Info;
            doWorkState.Message = "Creating CGS Indexes";
            this.DatabaseEvent.TriggerEvent(doWorkState);
            try
            {
                // Open the Microsoft.Data.Sqlite connection.
                using (var connection = new SqliteConnection(connectionString))
                {
                    connection.Open();

                    // Start a transaction
                    using (var transaction = connection.BeginTransaction())
                    {
                        try
                        {
                            // The indexes to create come from DatabaseSettings. With a null or
                            // empty list nothing is created, no commit is needed, and the method
                            // still returns true.
                            if (this.databaseSettings.CgsTableIndexesToCreate != null && this.databaseSettings.CgsTableIndexesToCreate.Count > 0)
                            {
                                foreach (var tableIndex in this.databaseSettings.CgsTableIndexesToCreate)
                                {
                                    // A TableIndex whose Indexes list is null is skipped silently.
                                    if (tableIndex.Indexes != null)
                                    {
                                        foreach (var index in tableIndex.Indexes)
                                        {
                                            using (var command = new SqliteCommand($"PRAGMA index_info({index.IndexName});", connection, transaction))
                                            using (var reader = command.ExecuteReader())
                                            {
                                                if (reader.HasRows)
                                                {
                                                    doWorkState.LogEventType = LogEventType.Info;
                                                    doWorkState.Message = $"Index '{index.IndexName}' for table '{tableIndex.TableName}' already exists";
                                                    this.DatabaseEvent.TriggerEvent(doWorkState);
                                                    // continue first leaves both using blocks, disposing
                                                    // the reader before the next command runs on the
                                                    // same connection.
                                                    continue;
                                                }
                                            }

                                            // IF NOT EXISTS keeps the statement harmless if the
                                            // index already exists; indexes created here persist
                                            // only once the commit below runs.
                                            using (var command = new SqliteCommand($"CREATE INDEX IF NOT EXISTS {index.IndexName} ON {tableIndex.TableName} ({index.ColumnName});", connection, transaction))
                                            {
                                                command.ExecuteNonQuery();
                                                doWorkState.LogEventType = LogEventType.Info;
                                                doWorkState.Message = $"Index '{index.IndexName}' for table '{tableIndex.TableName}' created";
                                                this.DatabaseEvent.TriggerEvent(doWorkState);
                                            }
                                        }
                                    }
                                }

                                // One commit covers every index, so a failure on any of them rolls
                                // back all indexes created in this call.
                                transaction.Commit();
                            }
                            else
                            {
                                doWorkState.LogEventType = LogEventType.Info;
                                doWorkState.Message = "No table indexes to create";
                                this.DatabaseEvent.TriggerEvent(doWorkState);
                            }
                        }
                        catch (Exception ex)
                        {
                            transaction.Rollback();
                            this.Error = "Exception creating CGS SqlLite indexes. " + ex.Message;
                            doWorkState.LogEventType = LogEventType.Error;
                            doWorkState.Message = this.Error;
                            this.DatabaseEvent.TriggerEvent(doWorkState);
                            return false;
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // Reached when the connection cannot be opened or the transaction cannot begin.
                this.Error = "Exception creating CGS SqlLite indexes. " + ex.Message;
                doWorkState.LogEventType = LogEventType.Error;
                doWorkState.Message = this.Error;
                this.DatabaseEvent.TriggerEvent(doWorkState);
                return false;
            }
        }

        /// <summary>
        /// The GetMigrationHistory.
        /// </summary>
        /// <param name="connectionString">The connectionString<see cref="string"/>.</param>
        /// <param name="databaseType">The databaseType<see cref="DatabaseType"/>.</param>
        /// <returns>The <see cref="Task{List{MigrationHistory}}"/>.</returns>
        public async Task<List<MigrationHistory>> GetMigrationHistory(string connectionString, DatabaseType databaseType)
        {
            var doWorkState = new DoWorkState { LogEventType = LogEventType.Info };
            doWorkState.LogEventType = LogEventType.Debug;
            doWorkState.Message = $"Getting {databaseType} database migration history";
            this.DatabaseEvent.TriggerEvent(doWorkState);
            // Returned on every path: empty for an unsupported database type, and holding only the
            // entries read so far when an exception occurs, so an empty or short list alone does
            // not show failure.
            var migrationHistory = new List<MigrationHistory>();
            try
            {
                var columnName = "MigrationId";

                // Execute SQL command
                if (databaseType == DatabaseType.CosMx)
                {
                    // Rows arrive in descending MigrationId text order, and the result keeps that
                    // order but holds only ids matched in settings.
                    var commandString = "SELECT \"MigrationId\" FROM public.\"__EFMigrationsHistory\" ORDER BY \"MigrationId\" DESC";

                    // Open the PSQL connection.
                    using (var connection = new NpgsqlConnection(connectionString))
                    {
                        connection.Open();
                        using (var command = new NpgsqlCommand(commandString, connection))
                        {
                            using (var reader = command.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    var migrationId = reader[columnName].ToString();
                                    if (migrationId != null)
                                    {
                                        // Only ids with exactly one underscore are matched; the
                                        // part after it is compared with each configured Name,
                                        // ignoring case. E.g. "001_Init" with a setting {Name
                                        // "init", Version "1.0"} adds {Name "001_Init", Version
                                        // "1.0"}, while "001_Add_Table" splits into three parts
                                        // and is skipped.
                                        var migrationArray = migrationId.Split('_');
                                        if (migrationArray.Length == 2)
                                        {
                                            var migration = migrationArray[1];
                                            // The first matching setting wins and ids with no
                                            // match are left out; a null CosMxMigrationHistory
                                            // list throws into the catch.
                                            foreach (var migrationKp in this.databaseSettings.CosMxMigrationHistory)
                                            {
                                                var version = migrationKp.Version;
                                                if (string.Compare(migration, migrationKp.Name, ignoreCase: true) == 0)
                                                {
                                                    migrationHistory.Add(new MigrationHistory { Name = migrationId, Version = version });
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (databaseType == DatabaseType.Cgs)
                {
                    // The SQLite form leaves out the public schema qualifier used for PostgreSQL.
                    var commandString = "SELECT \"MigrationId\" FROM \"__EFMigrationsHistory\" ORDER BY \"MigrationId\" DESC";
                    using (var connection = new SqliteConnection(connectionString))
                    {
                        connection.Open();
                        using (var command = new SqliteCommand(commandString, connection))
                        {
                            using (var reader = command.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    var migrationId = reader[columnName].ToString();
                                    foreach (var migrationKp in this.databaseSettings.CgsMigrationHistory)
                                    {
                                        var version = migrationKp.Version;
                                        // Cgs matching is looser: a setting matches if its Name
                                        // occurs anywhere in the id, case-sensitively, and the
                                        // first such setting in list order wins, e.g. Name "Init"
                                        // matches both "001_Init" and "001_InitExtra".
                                        if (migrationId.Contains(migrationKp.Name))
                                        {
                                            migrationHistory.Add(new MigrationHistory { Name = migrationId, Version = version });
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Any other DatabaseType ends here and yields an empty list without setting
                    // Error.
                    doWorkState.LogEventType = LogEventType.Info;
                    doWorkState.Message = $"No migration history for {databaseType} database";
                    this.DatabaseEvent.TriggerEvent(doWorkState);
                }
            }
            catch (System.Exception ex)
            {
                // Error is set, but the list built so far is still returned rather than null.
                this.Error = $"Exception getting {databaseType} database migration history. {ex.Message}";
                doWorkState.LogEventType = LogEventType.Error;
                doWorkState.Message = this.Error;
                this.DatabaseEvent.TriggerEvent(doWorkState);
            }

            return migrationHistory;
        }

        /// <summary>
        /// The BackupDatabase.
        /// </summary>
        /// <param name="serialNumber">The serialNumber<see cref="string"/>.</param>
        /// <returns>The <see cref="Task{bool}"/>.</returns>
        public async Task<bool> BackupDatabase(string serialNumber)
        {
            var doWorkState = new DoWorkState { LogEventType = LogEventType.Info };
            doWorkState.Message = "Backing up CosMx Database";
            this.DatabaseEvent.TriggerEvent(doWorkState);
            try
            {
                // Ensure our backup directory exists
                if (!Directory.Exists(this.databaseSettings.BackupDestination))
                {
                    Directory.CreateDirectory(this.databaseSettings.BackupDestination);
                }

                // Connection values come from settings rather than from a connection string,
                // unlike the other methods.
                var pgDumpExe = this.databaseSettings.PgDumpExe;
                var postgresqlHost = this.databaseSettings.PostgresHost;
                var postgresqlPort = this.databaseSettings.PostgresPort;
                var postgresqlDatabase = this.databaseSettings.PostgresDatabase;
                var postgresqlUser = this.databaseSettings.PostgresUser;
                var postgresqlPwd = this.databaseSettings.PostgresPwd;
                // Builds the file name from the local date, e.g. serial A1 and database smi give
                // <yyyyMMdd>-A1-Database-smi.sql inside BackupDestination.
                var instrumentName = "-" + serialNumber + "-Database-" + postgresqlDatabase;
                var name = Path.Combine(this.databaseSettings.BackupDestination, DateTime.Now.ToString("yyyyMMdd") + instrumentName + ".sql");

                // Delete the old backup file
                var backupDirInfo = new DirectoryInfo(this.databaseSettings.BackupDestination);
                // Every earlier file ending in this serial and database suffix is deleted before
                // the dump, including one written earlier the same day, so a failed dump leaves
                // none of them here. A file that cannot be deleted only raises a Warning event,
                // and the backup continues.
                foreach (var file in backupDirInfo.GetFiles("*" + instrumentName + ".sql"))
                {
                    try
                    {
                        doWorkState.Message = "Deleting old backup database file " + file.Name;
                        doWorkState.LogEventType = LogEventType.Info;
                        this.DatabaseEvent.TriggerEvent(doWorkState);
                        file.Delete();
                    }
                    catch (Exception ex)
                    {
                        doWorkState.Message = "Unable to delete old backup database file " + file.Name + ". " + ex.Message;
                        doWorkState.LogEventType = LogEventType.Warning;
                        this.DatabaseEvent.TriggerEvent(doWorkState);
                    }
                }

                // --no-password stops pg_dump from prompting, since the password is supplied
                // through the PGPASSWORD environment variable set below; --format=p writes plain
                // SQL to the quoted file path.
                var exeArguments = $"--host={postgresqlHost} --port={postgresqlPort} --username={postgresqlUser} --no-password --format=p --file=\"{name}\" {postgresqlDatabase}";
                var processStartInfo = new ProcessStartInfo
                {
                    FileName = pgDumpExe,
                    RedirectStandardInput = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    Arguments = exeArguments,
                };

                // Setting EnvironmentVariables requires UseShellExecute to be false, as set above;
                // the variable applies only to the child process.
                processStartInfo.EnvironmentVariables["PGPASSWORD"] = postgresqlPwd;

                Process proc = new Process();
                proc.StartInfo = processStartInfo;

                // Wait for the process to complete with a timeout
                using (var process = proc)
                {
                    process.Start();

                    // TimeOut is in milliseconds and -1 waits without limit. If pg_dump is still
                    // running when the wait ends, reading ExitCode throws
                    // InvalidOperationException, which the outer catch turns into false.
                    process.WaitForExit(this.databaseSettings.TimeOut);
                    // A non-zero exit code counts as failure and puts pg_dump's standard error
                    // text in Error; no failure event is raised on this path.
                    if (process.ExitCode != 0)
                    {
                        string standardError = process.StandardError.ReadToEnd().ToString();
                        this.Error = "Exception backing up database. " + standardError;
                        return false;
                    }

                    doWorkState.LogEventType = LogEventType.Debug;
                    doWorkState.Message = "CosMx database Backup completed successfully.";
                    this.DatabaseEvent.TriggerEvent(doWorkState);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Covers directory creation, file listing and process start failures, e.g. a
                // missing pg_dump executable.
                this.Error = "Exception backing up database. " + ex.Message;
                return false;
            }
        }
    }
}
