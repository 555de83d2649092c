/*
 * Settings classes read by DatabaseAdapter: pg_dump and PostgreSQL login values plus a timeout for
 * backups, SQLite table indexes to create, and migration name-to-version lists for two databases.
 * The list properties start empty, so an absent configuration section leaves nothing to iterate.
 */
using System.Collections.Generic;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration
{
    public class MigrationHistory
    {
        public string Name { get; set; }

        public string Version { get; set; }
    }

    public class ColumnIndex
    {
        public string ColumnName { get; set; }

        public string IndexName { get; set; }
    }

    public class TableIndex
    {
        public string TableName { get; set; }

        public List<ColumnIndex> Indexes { get; set; } = new List<ColumnIndex>();
    }

    public class DatabaseSettings
    {
        public int TimeOut { get; set; }

        public string BackupDestination { get; set; }

        public string PgDumpExe { get; set; }

        public string PostgresUser { get; set; }

        public string PostgresPwd { get; set; }

        public string PostgresDatabase { get; set; }

        public string PostgresHost { get; set; }

        public int PostgresPort { get; set; }

        public List<TableIndex> CgsTableIndexesToCreate { get; set; } = new List<TableIndex>();

        /// <summary>
        /// Each Name is compared, ignoring case, with the part after the single underscore of a
        /// PostgreSQL migration id; CgsMigrationHistory names are instead found as case-sensitive
        /// substrings.
        /// </summary>
        public List<MigrationHistory> CosMxMigrationHistory { get; set; } = new List<MigrationHistory>();

        public List<MigrationHistory> CgsMigrationHistory { get; set; } = new List<MigrationHistory>();
    }
}
