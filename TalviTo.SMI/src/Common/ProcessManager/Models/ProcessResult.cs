namespace TalviTo.SMI.Common.ProcessManager.Models;

/// <summary>
/// Result of one process run: the exit code (null when the process did not finish in time),
/// its standard output and error lines, and whether it finished.
/// </summary>
public class ProcessResult
{
    public int? ExitCode { get; set; }
    public string Output { get; set; } = "";
    public bool Completed { get; set; }
}

/// <summary>
/// Stream an output line came from.
/// </summary>
public enum OutputType
{
    OUTPUT,
    ERROR
}

public enum ServiceStartupType
{
    Startup,
    Disabled
}
