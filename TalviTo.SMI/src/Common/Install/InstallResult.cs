namespace TalviTo.SMI.Common.Install;

/// <summary>
/// Outcome of one step, also the content of install_result.json. A new result counts as
/// success until a step sets it otherwise.
/// </summary>
public class InstallResult
{
    public bool Result { get; set; } = true;
    public string FailureReason { get; set; } = "";
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;
}

/// <summary>
/// Exit codes of wyupdate.exe.
/// </summary>
public enum wyUpdateExitCodes
{
    Success = 0,
    Error = 1,
    UpdateFound = 2,
    Cancelled = 3,
    ExitImmediately = 4
}
