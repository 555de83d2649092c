/*
 * Callback signature for progress notifications, passing a sender and ProgressEventArgs.
 */
namespace TalviTo.Common.Image.Core
{
    public delegate void ProgressEventHandler(object Sender, ProgressEventArgs e);
}
