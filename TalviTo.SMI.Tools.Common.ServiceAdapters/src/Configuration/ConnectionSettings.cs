/*
 * Holds two default connection strings: a key-value PostgreSQL string and a SQLite Data Source
 * path.
 */
namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration
{
    public class ConnectionSettings
    {
        public string PostgresConnection { get; set; } = "Server=localhost;Port=5432;Database=smi;User Id=postgres;Password=<password>;";

        public string SqlLiteConnection { get; set; } = @"Data Source=C:\SqlLiteDb\DtaClientServiceDb.db";
    }
}
