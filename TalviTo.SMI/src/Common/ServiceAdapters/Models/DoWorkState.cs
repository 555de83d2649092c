using TalviTo.SMI.Common.Install;

namespace TalviTo.SMI.Common.ServiceAdapters.Models;

/// <summary>
/// One unit of work and the message/progress record carried by every adapter event.
/// Messages are shown to the user unless a caller turns ShowMessageToUser off, and a new state
/// holds a successful InstallResult that the steps overwrite.
/// </summary>
public class DoWorkState
{
    public InstallCategoryType InstallCategory { get; set; }
    public string SerialNumber { get; set; }
    public string StepName { get; set; }
    public ProgressType ProgressType { get; set; } = ProgressType.Processing;
    public ProgressState ProgressState { get; set; }
    public LogEventType LogEventType { get; set; }
    public string Message { get; set; }
    public string FailureReason { get; set; } = "";
    public bool ShowMessageToUser { get; set; } = true;
    public InstallResult InstallResult { get; set; } = new InstallResult();
    public string LocalPackageFile { get; set; } = "";
    public bool EnableTelemetry { get; set; }
    public EventLogFormat? EventLogFormat { get; set; }

    public void SetWorkState(string message, ProgressType progressType = ProgressType.Processing, ProgressState progressState = ProgressState.Processing,
        LogEventType logEventType = LogEventType.Information, string failureReason = "", string stepName = null)
    {
        Message = message;
        ProgressType = progressType;
        ProgressState = progressState;
        LogEventType = logEventType;
        FailureReason = failureReason;
        StepName = stepName;
    }
}
