/*
 * Pairs a local package file path, empty by default, with an update type.
 */
namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Models;

public class UpdateVersionCheck
{
    public string LocalPackageFile { get; set; } = "";

    public UpdateType UpdateType { get; set; }
}
