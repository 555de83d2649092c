namespace TalviTo.SMI.Common.ServiceAdapters.Models;

/// <summary>
/// Severity and kind of a message. Info/INFO/Information, Warn/WARN/Warning and
/// Error/ERROR/ErrorLog are synonyms kept apart so each prints under its own name.
/// </summary>
public enum LogEventType
{
    Trace,
    Debug,
    Info,
    INFO,
    Information,
    Success,
    Warn,
    WARN,
    Warning,
    FailWarning,
    Error,
    ERROR,
    ErrorLog,
    LogHeader,
    DoWork,
    Application
}

/// <summary>
/// State of a step.
/// </summary>
public enum ProgressState
{
    Processing,
    Started,
    Busy,
    Pause,
    Pass,
    Passed,
    Completed,
    Fail,
    Failed,
    Error
}

/// <summary>
/// Which step is reporting.
/// </summary>
public enum ProgressType
{
    Processing,
    PreInstallation,
    CloseBrowser,
    ApplyUpdates,
    PowerShell
}

/// <summary>
/// Worker pass: the install, then the follow-up upgrade status pass.
/// </summary>
public enum InstallCategoryType
{
    Install,
    Upgrade
}

public enum UpgradeSupportType
{
    UPGRADE,
    REINSTALL,
    DOWNGRADE
}

/// <summary>
/// Formatting hint for an entry in the events list.
/// </summary>
public class EventLogFormat
{
    public bool IsBold { get; set; }
}
