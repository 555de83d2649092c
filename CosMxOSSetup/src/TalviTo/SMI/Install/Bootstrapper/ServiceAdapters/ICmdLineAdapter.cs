/*
 * Declares an interface with no members.
 */
namespace TalviTo.SMI.Install.Bootstrapper.ServiceAdapters
{
    public interface ICmdLineAdapter
    {
    }
}
