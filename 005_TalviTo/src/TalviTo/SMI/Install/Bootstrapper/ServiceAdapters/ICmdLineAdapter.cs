using System.Threading.Tasks;
using TalviTo.SMI.Install.Bootstrapper.Models;

namespace TalviTo.SMI.Install.Bootstrapper.ServiceAdapters
{
    public interface ICmdLineAdapter
    {
        Task Print(string[] args);
        Task<CmdLine> Parse(string[] args);
    }
}
