/*
 * Contract for database maintenance through a connection string: dropping listed tables, setting
 * an instrument app state and a CGS serial number, creating CGS indexes and reading migration
 * history. BackupDatabase takes a serial number instead of a connection string.
 */
using TalviTo.SMI.Tools.Common.ServiceAdapters.Events;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.DatabaseAdapter
{
    /// <summary>
    /// Selects which database GetMigrationHistory reads.
    /// </summary>
    public enum DatabaseType
    {
        CosMx,
        Cgs
    }

    public interface IDatabaseAdapter
    {
        string Error { get; set; }
        DatabaseEvent DatabaseEvent { get; set; }
        Task<bool> DropTables(string connectionString, List<string> tables);
        Task<bool> UpdateInstrumentAppState(string connectionString, int appState);
        Task<bool> UpdateCgsDeviceSerialNumber(string connectionString, string serialNumber);
        Task<bool> CreateCgsIndexes(string connectionString);
        Task<List<MigrationHistory>> GetMigrationHistory(string connectionString, DatabaseType databaseType);
        Task<bool> BackupDatabase(string serialNumber);
    }
}
