using System.Threading.Tasks;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.MigrateAtoMxConnectionAdapter;

/// <summary>
/// Contract for copying the cloud connection settings into the access management settings file.
/// </summary>
public interface IMigrateAtoMxConnectionAdapter
{
    string Error { get; set; }

    Task<bool> Migrate();
}
