namespace TalviTo.SMI.Install.Bootstrapper.Models
{
    /// <summary>
    /// Command-line model filled by CmdLineAdapter from "Name=value" arguments.
    /// </summary>
    public class CmdLine
    {
        public BootstrapperMethodTypes Method { get; set; }
        public bool Quiet { get; set; }
    }
}
