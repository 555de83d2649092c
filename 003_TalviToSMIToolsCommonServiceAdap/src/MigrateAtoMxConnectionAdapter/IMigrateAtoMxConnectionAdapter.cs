using System.Threading.Tasks;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Events;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.MigrateAtoMxConnectionAdapter;

/// <summary>
/// Contract for copying the cloud connection settings into the access management settings file.
/// </summary>
public interface IMigrateAtoMxConnectionAdapter
{
    string Error { get; set; }

    MigrateAtoMxConnectionEvent MigrateAtoMxConnectionEvent { get; set; }

    Task<bool> Migrate();
}
