using TalviTo.SMI.Tools.Common.ServiceAdapters.Events;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.StateCorrectionAdapter;

/// <summary>
/// Contract for repairing an application state that is out of step with the instrument.
/// </summary>
public interface IStateCorrectionAdapter
{
    StateCorrectionEvent StateCorrectionEvent { get; set; }

    string Error { get; set; }

    bool CorrectState(string trigger);
}
