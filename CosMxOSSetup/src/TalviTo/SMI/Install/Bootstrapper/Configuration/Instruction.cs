namespace TalviTo.SMI.Install.Bootstrapper.Configuration
{
    /// <summary>
    /// A text shown to the user, looked up in GeneralSettings.Instructions by InstructionType name.
    /// </summary>
    public class Instruction
    {
        public string Text { get; set; } = "";
    }
}
