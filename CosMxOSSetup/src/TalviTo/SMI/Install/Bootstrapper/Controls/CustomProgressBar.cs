using System.Windows.Forms;

namespace TalviTo.SMI.Install.Bootstrapper.Controls
{
    /// <summary>
    /// A "busy" bar laid over a step's picture box.
    /// </summary>
    public class CustomProgressBar : ProgressBar
    {
        public void Initialize()
        {
            Style = ProgressBarStyle.Marquee;
            MarqueeAnimationSpeed = 30;
        }
    }
}
