namespace TalviTo.SMI.Tools.Common.ServiceAdapters.StateCorrectionAdapter;

/// <summary>
/// Contract for repairing an application state that is out of step with the instrument.
/// </summary>
public interface IStateCorrectionAdapter
{
}
