namespace TalviTo.SMI.Install.Bootstrapper.Models
{
    /// <summary>
    /// Keys of GeneralSettings.Instructions; the names are the dictionary keys.
    /// </summary>
    public enum InstructionType
    {
        BootstrapperTitle,
        UpdateCompleteTitle,
        UpdateCompleteBody
    }
}
