using TalviTo.SMI.Install.Bootstrapper.Controls;
using TalviTo.SMI.Install.Bootstrapper.Properties;
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using ProgressState = TalviTo.SMI.Common.ServiceAdapters.Models.ProgressState;

namespace CosMxOSSetup.Controls
{
    public partial class StepStatusControl : UserControl
    {
        private ResourceManager _rm;

        private Bitmap _passMark;
        private Bitmap _failMark;
        private Bitmap _busyMark;
        private Bitmap _pauseMark;

        public StepStatusControl()
        {
            InitializeComponent();
        }

        public string ControlName
        {
            get
            {
                return Name;
            }
            set
            {
                Name = value;
                pictureBox.Name = value + "PictureBox";
                labelProgress.Name = value + "LabelProgress";
                labelProgressError.Name = value + "LabelProgressError";
            }
        }

        public string ProgressText
        {
            get
            {
                return labelProgress.Text;
            }
            set
            {
                if (labelProgress.InvokeRequired)
                {
                    labelProgress.Invoke((MethodInvoker)delegate { labelProgress.Text = value; });
                }
                else
                {
                    labelProgress.Text = value;
                }
            }
        }

        public string ProgressErrorText
        {
            get
            {
                return labelProgressError.Text;
            }
            set
            {
                if (labelProgressError.InvokeRequired)
                {
                    labelProgressError.Invoke((MethodInvoker)delegate { labelProgressError.Text = value; });
                }
                else
                {
                    labelProgressError.Text = value;
                }
            }
        }

        private void LoadResources()
        {
            _rm = new ResourceManager("CosMxOSSetup.Properties.Resources", typeof(Resources).Assembly);

            _busyMark = (Bitmap)_rm.GetObject("Busy_Mark");
            _pauseMark = (Bitmap)_rm.GetObject("Pause_Mark");
            _passMark = (Bitmap)_rm.GetObject("Pass_Mark");
            _failMark = (Bitmap)_rm.GetObject("Fail_Mark");
        }

        public void SetStatus(string status)
        {
            if (_rm == null)
            {
                LoadResources();
            }

            // The window reports Processing/Passed/Failed and the bootstrapper adapter
            // Started/Completed/Error; they take the Busy/Pass/Fail marks.
            if (status.StartsWith("Busy") || status == "Processing" || status == "Started")
            {
                pictureBox.Image = _busyMark;
            }
            else if (status.StartsWith("Pause"))
            {
                pictureBox.Image = _pauseMark;
            }
            else if (status.StartsWith("Pass") || status == "Completed")
            {
                pictureBox.Image = _passMark;
            }
            else if (status.StartsWith("Fail") || status == "Error")
            {
                pictureBox.Image = _failMark;
            }
        }

        private CustomProgressBar AddCustomProgressBar(PictureBox pictureBox)
        {
            int x = pictureBox.Location.X;
            int y = pictureBox.Location.Y;
            int width = pictureBox.Width;
            int height = pictureBox.Height;

            var progBar = new CustomProgressBar
            {
                Size = new Size(width, height),
                Location = new Point(x, y)
            };

            pictureBox.Parent.Controls.Add(progBar);
            progBar.BringToFront();
            progBar.Initialize();
            return progBar;
        }

        private Bitmap MapProgressStateToImage(ProgressState state)
        {
            if (state == ProgressState.Busy)
            {
                return _busyMark;
            }

            if (state == ProgressState.Pause)
            {
                return _pauseMark;
            }

            if (state == ProgressState.Pass)
            {
                return _passMark;
            }

            if (state == ProgressState.Fail)
            {
                return _failMark;
            }

            return _pauseMark;
        }

        public void InitializePictureBox()
        {
            pictureBox.Image = MapProgressStateToImage(ProgressState.Pause);
        }
    }
}
