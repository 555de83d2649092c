/*
 * Builds the step row: a non-wrapping, auto-sizing flow panel holds a 50x50 stretched status
 * picture, then the progress label and the error label. Setup ends by loading the mark bitmaps, so
 * the images are ready before SetStatus or InitializePictureBox runs.
 */
namespace CosMxOSSetup.Controls
{
    partial class StepStatusControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// ControlName renames these three controls by adding a suffix to the control's own name.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.Label labelProgress;
        private System.Windows.Forms.Label labelProgressError;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "StepStatusControl";
            this.Dock = System.Windows.Forms.DockStyle.None;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;

            System.Windows.Forms.FlowLayoutPanel flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel
            {
                Dock = System.Windows.Forms.DockStyle.None,
                AutoSize = true,
                AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink,
                FlowDirection = System.Windows.Forms.FlowDirection.LeftToRight,
                WrapContents = false,
                BackColor = System.Drawing.Color.Transparent,
                Padding = new System.Windows.Forms.Padding(0, 0, 0, 0),
                Margin = new System.Windows.Forms.Padding(0, 0, 0, 0),
                Name = "flowLayoutPanel",
                TabIndex = 0,
            };
            this.Controls.Add(flowLayoutPanel);

            pictureBox = new System.Windows.Forms.PictureBox();
            labelProgress = new System.Windows.Forms.Label();
            labelProgressError = new System.Windows.Forms.Label();

            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();

            // 
            // pictureBox
            // 
            this.pictureBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pictureBox.Size = new System.Drawing.Size(50, 50);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox.TabStop = false;

            // 
            // labelProgress
            // 
            this.labelProgress.AutoSize = true;
            this.labelProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelProgress.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.labelProgress.Padding = new System.Windows.Forms.Padding(4, 15, 4, 15);
            this.labelProgress.MinimumSize = new System.Drawing.Size(200, 20);
            this.labelProgress.Text = "";
            this.labelProgress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // 
            // labelProgressError
            // 
            this.labelProgressError.AutoSize = true;
            this.labelProgressError.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelProgressError.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.labelProgressError.Padding = new System.Windows.Forms.Padding(4, 15, 4, 15);
            this.labelProgressError.MinimumSize = new System.Drawing.Size(44, 20);
            this.labelProgressError.Text = "";
            this.labelProgressError.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            flowLayoutPanel.Controls.Add(this.pictureBox);
            flowLayoutPanel.Controls.Add(this.labelProgress);
            flowLayoutPanel.Controls.Add(this.labelProgressError);

            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();

            LoadResources();

        }
        #endregion
    }
}
