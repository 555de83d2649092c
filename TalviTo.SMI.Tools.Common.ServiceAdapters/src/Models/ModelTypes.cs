namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Models
{
    /// <summary>
    /// How a service is controlled; any mode other than Start or Stop restarts it.
    /// </summary>
    public enum ServiceMode
    {
        Start,
        Stop,
        Restart
    }

    /// <summary>
    /// Where an update comes from.
    /// </summary>
    public enum UpdateType
    {
        Online
    }

    /// <summary>
    /// Which scan files of a flow cell are missing, on disk or in the database.
    /// </summary>
    public enum ScanFileErrorType
    {
        None,
        MissingFromDisk,
        MissingFromDatabase
    }

    /// <summary>
    /// The report a batch query asks for.
    /// </summary>
    public enum BatchQueryType
    {
    }

    public enum StateQueryType
    {
    }

    public enum AtoMxTestMessageType
    {
    }
}
