/*
 * Builds a dialog entirely in code. A top-down FlowLayoutPanel holds a wrapping label above an OK
 * button, and the form sizes itself around the panel.
 */
namespace TalviTo.SMI.Tools.Install.Bootstrapper
{
    /// <summary>
    /// Modal message with a title, a text and an OK button (the "upgrade complete" dialog).
    /// </summary>
    public class MessageForm : Form
    {
        public MessageForm(string title, string message)
        {
            // MaximumSize of 560 by 0 makes the auto-sized label wrap at 560 pixels while growing
            // freely in height.
            var label = new Label { Text = message, AutoSize = true, MaximumSize = new Size(560, 0), Margin = new Padding(12) };
            // DialogResult.OK closes the form with that result when it is shown with ShowDialog.
            var button = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right, Margin = new Padding(12) };
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoSize = true };
            panel.Controls.Add(label);
            panel.Controls.Add(button);

            Text = title;
            // AcceptButton lets Enter press OK.
            AcceptButton = button;
            AutoSize = true;
            // With AutoSize on, GrowAndShrink fits the form to its content, and the user cannot
            // resize it.
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            // CenterParent takes effect when the form is shown modally with an owner.
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(panel);
        }
    }
}
