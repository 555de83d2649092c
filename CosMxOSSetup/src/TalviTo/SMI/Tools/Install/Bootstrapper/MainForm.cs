/*
 * Runs the windowed installer that applies updates to the instrument and shows per-step status and
 * an event log. Load builds one StepStatusControl per step: a fixed PreInstallation row, then one
 * row per name from the bootstrapper adapter. The start button, or quiet mode when the form is
 * shown, runs backgroundWorkerInstall in the Install category. That pass runs PreInstallation, an
 * optional CloseBrowser and then ApplyUpdates through DoWorkStep, and stops after the first failed
 * step. Worker progress reports and events from the adapters both update the matching row by
 * StepName and add to the log. When Install succeeds, the result file is written and the worker
 * runs again in the Upgrade category, which then closes the form or shows the completion dialog.
 */
using CosMxOSSetup.Controls;
using Microsoft.Extensions.Options;
using TalviTo.SMI.Common.Install;
using TalviTo.SMI.Common.LocalAccessManagement;
using TalviTo.SMI.Common.NetworkManagement;
using TalviTo.SMI.Common.ServiceAdapters.Events;
using TalviTo.SMI.Common.ServiceAdapters.GatherLogs;
using TalviTo.SMI.Common.ServiceAdapters.Models;
using TalviTo.SMI.Common.ServiceAdapters.OnlineInstall;
using TalviTo.SMI.Common.Settings;
using TalviTo.SMI.Install.Bootstrapper;
using TalviTo.SMI.Install.Bootstrapper.Configuration;
using TalviTo.SMI.Install.Bootstrapper.Models;
using TalviTo.SMI.Install.Bootstrapper.Properties;
using TalviTo.SMI.Install.Bootstrapper.ServiceAdapters;
using TalviTo.SMI.Tools.Common.APIVersion;
using TalviTo.SMI.Tools.Common.ServiceAdapters.BatchAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.ChromePathFinderAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.DatabaseAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.LocalConfigDependencyAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.NetworkServiceAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Models;
using TalviTo.SMI.Tools.Common.ServiceAdapters.StateServiceAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.TelemetryServiceAdapter;
using TalviTo.SMI.Tools.Common.ServiceAdapters.WindowsServiceAdapter;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

namespace TalviTo.SMI.Tools.Install.Bootstrapper
{
    /// <summary>
    /// All work runs on one BackgroundWorker, so only one install pass is active at a time; the
    /// completion handler chains the second pass only after the first has finished.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Dependencies arrive through the constructor. InitializeComponent must run before
        /// LoadResources and the other setup steps, because the later steps and the event handlers
        /// use the controls it creates. The Shown handler is attached last, so quiet mode starts
        /// only once the window is on screen.
        /// </summary>
        public MainForm(
            ILogEventAdapter logEventAdapter,
            IBootStrapperAdapter bootStrapperAdapter,
            IStateServiceAdapter stateServiceAdapter,
            IGatherLogsAdapter gatherLogsAdapter,
            IChromePathFinderAdapter chromePathFinderAdapter,
            ITelemetryServiceAdapter telemetryServiceAdapter,
            IInstrumentSettingsManagement instrumentSettingsManagement,
            ICosMxServiceAPI cosMxServiceAPI,
            IDatabaseAdapter databaseAdapter,
            ILocalConfigDependencyAdapter localConfigAdapter,
            IWindowsServiceAdapter windowsServiceAdapter,
            IBatchAdapter batchAdapter,
            IInstallOnlineAdapter installOnlineAdapter,
            IDownloadAdapter downloadAdapter,
            INetworkServiceAdapter networkServiceAdapter,
            IOptions<GeneralSettings> generalSettings,
            IOptions<PreInstallSettings> preInstallSettings,
            IOptions<PostInstallSettings> postInstallSettings,
            ISystemInformation sysInfo,
            LocalAccessSettings localAccessSettings,
            RootSettings rootSettings)
        {
            // Config and installsettings
            this.logEventAdapter = logEventAdapter;
            this.bootStrapperAdapter = bootStrapperAdapter;
            this.stateServiceAdapter = stateServiceAdapter;
            this.gatherLogsAdapter = gatherLogsAdapter;
            this.chromePathFinderAdapter = chromePathFinderAdapter;
            this.telemetryServiceAdapter = telemetryServiceAdapter;
            this.instrumentSettingsManagement = instrumentSettingsManagement;
            this.cosMxServiceAPI = cosMxServiceAPI;
            this.databaseAdapter = databaseAdapter;
            this.localConfigAdapter = localConfigAdapter;
            this.windowsServiceAdapter = windowsServiceAdapter;
            this.batchAdapter = batchAdapter;
            this.downloadAdapter = downloadAdapter;
            this.networkServiceAdapter = networkServiceAdapter;
            this.generalSettings = generalSettings.Value;
            this.preInstallSettings = preInstallSettings.Value;
            this.postInstallSettings = postInstallSettings.Value;
            this.sysInfoService = sysInfo;
            this.localAccessSettings = localAccessSettings;
            this.rootSettings = rootSettings;
            // This first read is repeated in MainForm_Load, so the serial number used by the
            // workers comes from that later read.
            this.instrumentSettings = this.instrumentSettingsManagement.Read();

            this._isCleanInstall = this.sysInfoService.GetCosMxVersion() == "0.0.0.0" ? true : false;

            this.InitializeComponent();
            this.LoadResources();
            this.SubscribeEvents();

            this.Shown += this.Mainform_Shown;
            // Converts the configured seconds to milliseconds, so a setting of 30 gives 30000.
            // This value replaces the field's initial value of 1.
            _delay = this.generalSettings.BackgroundWorkerTimeoutSeconds * 1000;

        }

        /// <summary>
        /// Holds milliseconds once the constructor has run; the initializer value never survives
        /// construction.
        /// </summary>
        private int _delay = 1;
        /// <summary>
        /// The four status bitmaps are filled by LoadResources. Each is null if the resource
        /// manager finds no object under that name.
        /// </summary>
        private Bitmap? _passMark;
        private Bitmap? _failMark;
        private Bitmap? _busyMark;
        private Bitmap? _pauseMark;
        private InstrumentSettings instrumentSettings;
        private readonly ISystemInformation sysInfoService;
        /// <summary>
        /// Set from the system version after a successful Install pass.
        /// </summary>
        private string _versionCurrent;
        /// <summary>
        /// Passed as the version argument to ApplyUpdates in DoWorkStep.
        /// </summary>
        private string _versionLatest;
        private System.Resources.ResourceManager _rm;
        /// <summary>
        /// The order of this list is the order of the rows on screen: PreInstallation first, then
        /// the adapter's step names. Lookups by ControlName take the first match, so if two steps
        /// share a name, only the first row ever updates.
        /// </summary>
        private List<StepStatusControl> stepStatusControls = new();
        private bool _isCleanInstall;
        private readonly ILogEventAdapter logEventAdapter;
        private readonly IBootStrapperAdapter bootStrapperAdapter;
        private readonly IStateServiceAdapter stateServiceAdapter;
        private readonly IGatherLogsAdapter gatherLogsAdapter;
        private readonly ITelemetryServiceAdapter telemetryServiceAdapter;
        private readonly IInstrumentSettingsManagement instrumentSettingsManagement;
        private readonly IDatabaseAdapter databaseAdapter;
        private readonly ILocalConfigDependencyAdapter localConfigAdapter;
        private readonly IWindowsServiceAdapter windowsServiceAdapter;
        private readonly IBatchAdapter batchAdapter;
        private readonly IDownloadAdapter downloadAdapter;
        private readonly IChromePathFinderAdapter chromePathFinderAdapter;
        private readonly INetworkServiceAdapter networkServiceAdapter;
        private readonly ICosMxServiceAPI cosMxServiceAPI;
        private readonly GeneralSettings generalSettings;
        private readonly PreInstallSettings preInstallSettings;
        private readonly PostInstallSettings postInstallSettings;
        private readonly LocalAccessSettings localAccessSettings;
        private readonly RootSettings rootSettings;

        /// <summary>
        /// Kept from MainForm_Load; these are the names the adapter supplied for the extra status
        /// rows.
        /// </summary>
        private string[] stepNames;

        private IContainer components;
        private SplitContainer splitContainer1;
        private FlowLayoutPanel flowLayoutPanelList;
        private ListView listViewEvents;
        private ColumnHeader columnHeaderEvent;
        private ColumnHeader columnHeaderMessage;
        private BackgroundWorker backgroundWorkerInstall;
        private Label textDescription;
        private Button buttonStartInstall;
        private ColumnHeader columnHeaderTimstamp;
        private BackgroundWorker backgroundWorkerVersionCheck;
        private TableLayoutPanel tableLayoutPanel;
        private FlowLayoutPanel flowLayoutPanelHeader;

        #region Initialization Methods
        /// <summary>
        /// Loads the status bitmaps from the embedded resources under the named base. A missing
        /// entry gives null, and the Bitmap cast leaves it null instead of throwing.
        /// </summary>
        private void LoadResources()
        {
            this._rm = new ResourceManager("CosMxOSSetup.Properties.Resources", typeof(Resources).Assembly);

            // Bitmaps
            this._busyMark = (Bitmap)this._rm.GetObject("Busy_Mark");
            this._pauseMark = (Bitmap)this._rm.GetObject("Pause_Mark");
            this._passMark = (Bitmap)this._rm.GetObject("Pass_Mark");
            this._failMark = (Bitmap)this._rm.GetObject("Fail_Mark");
        }
        /// <summary>
        /// Shows the event list only when settings ask for it. The start button begins enabled only
        /// when OverrideLock is set, but EnableControls(true) in the VisibleChanged handler also
        /// writes Enabled, so whichever of the two runs last decides.
        /// </summary>
        private void InitializeControls()
        {
            this.listViewEvents.Visible = this.generalSettings.ShowEvents;
            this.buttonStartInstall.Enabled = this.generalSettings.OverrideLock;
            this.InitializePictureBoxes();
            this.InitializeProgressLabelErrors();
        }
        /// <summary>
        /// Sets every row to the "Paused" status string; StartBackgroundWorkers calls this before
        /// each run so no stale pass or fail marks remain.
        /// </summary>
        public void InitializePictureBoxes()
        {
            foreach (StepStatusControl statusControl in stepStatusControls)
            {
                statusControl.SetStatus("Paused");
            }
        }
        /// <summary>
        /// Clears the error text on every row so an earlier failure reason does not carry into a
        /// new run.
        /// </summary>
        public void InitializeProgressLabelErrors()
        {
            foreach (StepStatusControl statusControl in stepStatusControls)
            {
                statusControl.ProgressErrorText = string.Empty;
            }
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// The completion dialog appears only when settings allow it and quiet mode is off. After
        /// that, the form either closes (AutoCloseOnSuccess) or re-enables its controls so the user
        /// can run again.
        /// </summary>
        private void ShowUpgradeCompleteMessage()
        {
            string title = GetInstructionText(InstructionType.UpdateCompleteTitle);
            string message = GetInstructionText(InstructionType.UpdateCompleteBody);

            // ShowDialog blocks until the user dismisses the dialog, so the close-or-enable
            // decision below waits for it.
            if (generalSettings.FormSettings.ShowUpgradeCompleteDialog && !rootSettings.Quiet)
            {
                // Use the UpgradeComplete form...
                var message_frm = new MessageForm(title, message);
                message_frm.ShowDialog(this);
            }
            if (generalSettings.AutoCloseOnSuccess)
            {
                // Close the install form...
                Close();
            }
            else
            {
                EnableControls(true);
            }
        }
        /// <summary>
        /// A width of -2 makes WinForms size the column to its header text and, for the last
        /// column, fill the rest of the list's width. The list has three columns, so the index is 2
        /// (Message).
        /// </summary>
        private void ResizeLastColumn(ListView lv)
        {
            lv.Columns[lv.Columns.Count - 1].Width = -2;
        }
        /// <summary>
        /// Enables or disables both the window's close button (through the native helper, using the
        /// window handle) and the start button, so the user cannot close or restart the form during
        /// a run.
        /// </summary>
        private void EnableControls(bool enable)
        {
            // Close button
            NativeMethods.SetCloseButton(this.Handle, enable);

            // Button
            this.buttonStartInstall.Enabled = enable;
        }
        /// <summary>
        /// The "User started upgrade" entry is logged on every call, even when the worker is
        /// already busy and nothing new starts.
        /// </summary>
        private void StartBackgroundWorkers()
        {
            var logMessage = new LogEventArgs() { Message = $"User started upgrade" };
            this.logEventAdapter.LogEvent(logMessage, this.listViewEvents);

            if (!this.backgroundWorkerInstall.IsBusy)
            {
                // The first pass always uses the Install category. The serial number comes from
                // the settings read in MainForm_Load and is used by PreInstallation and
                // PostInstallation.
                var workerState = new DoWorkState() { InstallCategory = InstallCategoryType.Install, SerialNumber = this.instrumentSettings.InstrumentSN };

                // Reset pictures
                this.InitializePictureBoxes();
                this.InitializeProgressLabelErrors();
                // RunWorkerAsync returns at once; DoWork runs on a thread-pool thread and reports
                // back through ProgressChanged and RunWorkerCompleted on the UI thread.
                this.backgroundWorkerInstall.RunWorkerAsync(workerState);
            }
        }
        /// <summary>
        /// CancelAsync only sets CancellationPending on the worker; the work stops early only if
        /// the DoWork code reads that flag.
        /// </summary>
        private void CancelBackgroundWorkers()
        {
            var logMessage = new LogEventArgs() { Message = "User cancelled upgrade" };
            this.logEventAdapter.LogEvent(logMessage, this.listViewEvents);
            if (this.backgroundWorkerInstall.IsBusy)
            {
                // Only requested while the worker is busy; calling it when idle would do nothing
                // useful.
                this.backgroundWorkerInstall.CancelAsync();
            }
        }
        /// <summary>
        /// Looks up the instruction by the enum member's name, so InstructionType.BootstrapperTitle
        /// reads the entry keyed "BootstrapperTitle", and returns its Text.
        /// </summary>
        private string GetInstructionText(InstructionType instructionType)
        {
            var instruction = new Instruction();
            instruction = generalSettings.Instructions[instructionType.ToString()];
            return instruction.Text;
        }
        /// <summary>
        /// Places the form inside the working area of its screen, which excludes the taskbar.
        /// Example: a working area with Left 0 and Width 1920 and a form 1183 wide gives posLeft =
        /// (1920 - 1183) / 2 + 0 = 368, because integer division truncates 368.5. A value matching
        /// no case leaves the position at (0, 0).
        /// </summary>
        private void MoveWindow(WindowPosition windowPositionType = WindowPosition.Center)
        {
            Rectangle workingArea = Screen.GetWorkingArea(this);
            int posLeft = 0, posTop = 0;

            switch (windowPositionType)
            {
                case WindowPosition.TopRight:
                    posLeft = workingArea.Right - this.Width;
                    posTop = workingArea.Top;
                    break;
                case WindowPosition.TopLeft:
                    posLeft = workingArea.Left;
                    posTop = workingArea.Top;
                    break;
                case WindowPosition.TopCenter:
                    posLeft = (workingArea.Width - this.Width) / 2 + workingArea.Left;
                    posTop = workingArea.Top;
                    break;
                case WindowPosition.BottomRight:
                    posLeft = workingArea.Right - this.Width;
                    posTop = workingArea.Bottom - this.Height;
                    break;
                case WindowPosition.BottomLeft:
                    posLeft = workingArea.Left;
                    posTop = workingArea.Bottom - this.Height;
                    break;
                case WindowPosition.BottomCenter:
                    posLeft = (workingArea.Width - this.Width) / 2 + workingArea.Left;
                    posTop = workingArea.Bottom - this.Height;
                    break;
                case WindowPosition.Center:
                    posLeft = (workingArea.Width - this.Width) / 2 + workingArea.Left;
                    posTop = (workingArea.Height - this.Height) / 2 + workingArea.Top;
                    break;
                case WindowPosition.CenterRight:
                    posLeft = workingArea.Right - this.Width;
                    posTop = (workingArea.Height - this.Height) / 2 + workingArea.Top;
                    break;
                case WindowPosition.CenterLeft:
                    posLeft = workingArea.Left;
                    posTop = (workingArea.Height - this.Height) / 2 + workingArea.Top;
                    break;
            }
            // Setting Location moves the window at once; the VisibleChanged handler calls this
            // every time the form's visibility changes.
            this.Location = new Point(posLeft, posTop);
        }
        #endregion

        #region Auto-Generated Methods
        /// <summary>
        /// Builds the step rows and the title. Any exception is logged, shown in a message box and
        /// closes the form, so a failing adapter call stops the installer before the user can start
        /// it.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Refresh the instrument settings
                this.instrumentSettings = this.instrumentSettingsManagement.Read();

                // add pre-installation step
                StepStatusControl statusControlPreInstallation = new();
                // The ControlName must equal the StepName that DoWork uses ("PreInstallation") or
                // the status updates will not find this row.
                statusControlPreInstallation.ControlName = "PreInstallation";
                statusControlPreInstallation.ProgressText = "PreInstallation";
                statusControlPreInstallation.ProgressErrorText = "";
                statusControlPreInstallation.SetStatus("Pause");
                stepStatusControls.Add(statusControlPreInstallation);

                // Dynamically add number of package stepStatusControls
                this.stepNames = this.bootStrapperAdapter.GetStepNames();
                foreach (string? stepName in this.stepNames)
                {
                    StepStatusControl statusControl = new();
                    stepStatusControls.Add(statusControl);

                    statusControl.ControlName = stepName;
                    statusControl.ProgressText = stepName;
                    statusControl.ProgressErrorText = "";
                    statusControl.SetStatus("Pause");
                }

                // Rows are added only after the list is complete; the top-down flow panel stacks
                // them in list order.
                foreach (StepStatusControl? x in stepStatusControls)
                {
                    this.flowLayoutPanelList.Controls.Add(x);
                }

                // Runs after the rows exist so the pause-and-clear reset reaches every row.
                this.InitializeControls();

                // detect and display version
                string cosmxosVersion = Program.GetBootstrapperVersion();
                // Joins the configured title and the bootstrapper version with " - ", so a title
                // "Installer" and version "2.1" give "Installer - 2.1".
                string updateWindowtitle = GetInstructionText(InstructionType.BootstrapperTitle) + " - " + cosmxosVersion;
                this.Text = updateWindowtitle;
            }
            catch (Exception ex)
            {
                var e1 = this.logEventAdapter.MapLogEventTypeToArgs("Failed to load main form.", LogEventType.Error, ex);
                this.logEventAdapter.LogEvent(e1, this.listViewEvents);
                MessageBox.Show($"Error loading main form: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
        }
        /// <summary>
        /// In quiet mode the run starts with no user input, and controls are disabled first so the
        /// window cannot be closed or restarted mid-run.
        /// </summary>
        private void Mainform_Shown(object? sender, EventArgs e)
        {
            if (this.rootSettings.Quiet)
            {
                this.EnableControls(false);
                this.StartBackgroundWorkers();
            }

        }
        /// <summary>
        /// Fires whenever visibility changes, and each time it re-enables the controls, repositions
        /// the window and refits the last column.
        /// </summary>
        private void MainForm_VisibleChanged(object sender, EventArgs e)
        {
            this.EnableControls(true);
            this.MoveWindow(this.generalSettings.FormSettings.InitialWindowPosition);
            this.ResizeLastColumn(this.listViewEvents);
        }
        /// <summary>
        /// Detaches HandleEvent from every adapter so the adapters no longer call into a closing
        /// form.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.UnSubscribeEvents();
        }
        /// <summary>
        /// Keeps the Message column filling the list as the form changes size.
        /// </summary>
        private void MainForm_Resize(object sender, EventArgs e)
        {
            this.ResizeLastColumn(this.listViewEvents);
        }
        /// <summary>
        /// ResizeEnd follows a user move or size drag; this refits again only when the window is
        /// maximized.
        /// </summary>
        private void MainForm_ResizeEnd(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                this.ResizeLastColumn(this.listViewEvents);
            }
        }
        #endregion

        #region Handler Methods
        /// <summary>
        /// Starts the background worker and disables the start button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonStartInstall_Click(object sender, EventArgs e)
        {
            // StartBackgroundWorkers logs to the list first; the controls are then disabled, even
            // if a run was already in progress.
            this.StartBackgroundWorkers();
            this.EnableControls(false);
        }
        /// <summary>
        /// The same workerState object is mutated and passed to each step, with its StepName and
        /// ProgressType set just before each call. e.Result carries the last step's state to
        /// RunWorkerCompleted.
        /// </summary>
        private void backgroundWorkerInstall_DoWork(object sender, DoWorkEventArgs e)
        {
            var workerState = (DoWorkState)e.Argument;
            DoWorkState doWorkState;

            var worker = sender as BackgroundWorker;

            // Set work state, notify and initiate.
            var doWorkArgs = new DoWorkState();
            doWorkArgs.SetWorkState($"Initiating installation {workerState.InstallCategory} process");
            // This first report has no StepName set by this code, so ProgressChanged either skips
            // it or finds no matching row.
            worker.ReportProgress(0, doWorkArgs);

            workerState.ProgressState = ProgressState.Processing;

            // Only the Install category runs steps. Each later step runs only if the previous
            // result passed; with CloseBrowser off, doWorkState still holds the passed
            // PreInstallation result, so ApplyUpdates runs.
            if (workerState.InstallCategory == InstallCategoryType.Install)
            {
                workerState.ProgressType = ProgressType.PreInstallation;
                workerState.StepName = "PreInstallation";
                doWorkState = DoWorkStep(workerState, worker);
                if (doWorkState.InstallResult.Result)
                {
                    // Close Browser
                    if (this.preInstallSettings.CloseBrowser)
                    {
                        workerState.ProgressType = ProgressType.CloseBrowser;
                        workerState.StepName = "CloseBrowser";
                        doWorkState = DoWorkStep(workerState, worker);
                    }
                    if (doWorkState.InstallResult.Result)
                    {
                        // Apply Updates
                        workerState.ProgressType = ProgressType.ApplyUpdates;
                        workerState.StepName = "ApplyUpdates";
                        doWorkState = DoWorkStep(workerState, worker);
                    }

                }
            }
            else
            {
                // Any other category (the Upgrade pass chained from RunWorkerCompleted) runs no
                // steps and reports success straight away.
                doWorkArgs.InstallResult.Result = true;
                doWorkState = doWorkArgs;
            }

            // The category is copied onto the result so RunWorkerCompleted can tell the Install
            // pass from the Upgrade pass.
            doWorkState.InstallCategory = workerState.InstallCategory;
            e.Result = doWorkState;

            return;
        }
        /// <summary>
        /// Runs one step on the worker thread. It announces the start, blocks on the adapter's task
        /// for that StepName, turns any exception into a failed result, then announces pass or
        /// fail. It reports 0 percent at the start and 100 at the end. A StepName matching no case
        /// leaves InstallResult as the new DoWorkState created it.
        /// </summary>
        private DoWorkState DoWorkStep(DoWorkState doWorkArgs, BackgroundWorker bw)
        {
            var logEventType = LogEventType.Information;
            var doWorkState = new DoWorkState();
            var message = $"{doWorkArgs.StepName} start";
            doWorkState.SetWorkState(message, doWorkArgs.ProgressType, ProgressState.Processing, LogEventType.Information, "", doWorkArgs.StepName);
            // Raising BootstrapperEvent reaches HandleEvent, which the form subscribed in
            // SubscribeEvents; ReportProgress then delivers the same state to ProgressChanged, so
            // each status update arrives twice.
            this.bootStrapperAdapter.BootstrapperEvent.TriggerEvent(doWorkState);
            bw.ReportProgress(0, doWorkState);  // inform UI

            try
            {
                switch (doWorkArgs.StepName)
                {
                    case "PreInstallation":
                        // GetAwaiter().GetResult() rethrows the task's own exception, so
                        // FailureReason holds its message directly.
                        doWorkState.InstallResult = this.bootStrapperAdapter.PreInstallation(doWorkArgs.SerialNumber).GetAwaiter().GetResult();
                        break;
                    case "CloseBrowser":
                        // .Result wraps a faulted task's exception in an AggregateException, so
                        // the logged FailureReason is the aggregate's message, not the inner one.
                        doWorkState.InstallResult = this.bootStrapperAdapter.CloseBrowser().Result;
                        break;
                    case "StopCosMx":
                        doWorkState.InstallResult = this.bootStrapperAdapter.StopCosMx().Result;
                        break;
                    case "ApplyUpdates":
                        doWorkState.InstallResult = this.bootStrapperAdapter.ApplyUpdates(this._versionLatest, generalSettings.UpdateType,  doWorkArgs.LocalPackageFile).Result;
                        break;
                    case "PostInstallation":
                        doWorkState.InstallResult = this.bootStrapperAdapter.PostInstallation(doWorkArgs.SerialNumber, doWorkArgs.EnableTelemetry).GetAwaiter().GetResult();
                        break;
                    case "StartCosMx":
                        doWorkState.InstallResult = this.bootStrapperAdapter.StartCosMx().Result;
                        break;
                    case "OpenBrowser":
                        doWorkState.InstallResult = this.bootStrapperAdapter.OpenBrowser().Result;
                        break;
                }
            }
            catch (Exception ex)
            {
                doWorkState.InstallResult.Result = false;
                doWorkState.InstallResult.FailureReason = ex.Message;
            }

            message = $"{doWorkArgs.StepName} complete";
            // Example: a CloseBrowser step that threw "timeout" ends Failed, logs as Error, and
            // its message reads "CloseBrowser failed. timeout".
            var progressState = doWorkState.InstallResult.Result == true ? ProgressState.Passed : ProgressState.Failed;
            if (!doWorkState.InstallResult.Result)
            {
                logEventType = LogEventType.Error;
                message = $"{doWorkArgs.StepName} failed. {doWorkState.InstallResult.FailureReason}";
            }
            doWorkState.SetWorkState(message, doWorkArgs.ProgressType, progressState, logEventType, doWorkState.InstallResult.FailureReason, doWorkArgs.StepName);
            this.bootStrapperAdapter.BootstrapperEvent.TriggerEvent(doWorkState);
            bw.ReportProgress(100, doWorkState); // inform UI
            return doWorkState;
        }
        /// <summary>
        /// Runs on the UI thread. It ignores null states and any state whose ProgressType is
        /// Processing, then updates the row whose ControlName equals the StepName; a state with no
        /// matching row changes nothing.
        /// </summary>
        private void backgroundWorkerInstall_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            DoWorkState doWorkState = (DoWorkState)e.UserState;

            if (doWorkState == null)
            {
                return;
            }
            if (doWorkState.ProgressType == ProgressType.Processing)
            {
                return;
            }


            var searchStatus = doWorkState.StepName;
            // Update the status control based of the ProgressType
            StepStatusControl? statusControl = stepStatusControls.FirstOrDefault(s => s.ControlName == searchStatus);

            if (statusControl != null)
            {
                // Progress Text reset
                statusControl.ProgressErrorText = doWorkState.FailureReason;

                // Progress Image reset
                statusControl.SetStatus(Enum.GetName(typeof(ProgressState), doWorkState.ProgressState));
            }
        }
        /// <summary>
        /// The pattern match also rejects a null result. An Install pass writes the result file
        /// and, on success, chains the Upgrade pass; an Upgrade pass finishes the form.
        /// </summary>
        private void backgroundWorkerInstall_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Result is not DoWorkState worker)
            {
                return;
            }

            var installResultManagement = new InstallResultManagement();
            var installResult = worker.InstallResult;

            // write install_result.json
            if (worker.InstallCategory == InstallCategoryType.Install)
            {
                try
                {                    
                    // Failing to write the result file is only logged, by either path here; the
                    // success check below still decides what happens next.
                    if (!installResultManagement.Write(installResult))
                    {
                        var failLoadLogEventArgs = this.logEventAdapter.MapLogEventTypeToArgs(installResultManagement.Error, LogEventType.Error, null);
                        // Uses the LogEvent overload without the list view, the same one
                        // HandleEvent uses for messages not shown to the user.
                        this.logEventAdapter.LogEvent(failLoadLogEventArgs);
                    }
                }
                catch (Exception ex)
                {
                    var failLoadLogEventArgs = this.logEventAdapter.MapLogEventTypeToArgs("Failed to write install result file.", LogEventType.Error, ex);
                    this.logEventAdapter.LogEvent(failLoadLogEventArgs);
                }

                if (installResult.Result)
                {
                    // The version is re-read after ApplyUpdates so the current version reflects
                    // the install.
                    _versionCurrent = this.sysInfoService.GetCosMxVersion();
                    var statusArgs = new DoWorkState() { InstallCategory = InstallCategoryType.Upgrade, SerialNumber = this.instrumentSettings.InstrumentSN };
                    // Starting the worker from its own completion handler works because the worker
                    // is no longer busy by the time RunWorkerCompleted is raised.
                    this.backgroundWorkerInstall.RunWorkerAsync(statusArgs);
                }
                else
                {
                    EnableControls(true);
                }
                return;
            }

            // Only Install and Upgrade are handled; a result with any other category leaves the
            // controls as they were.
            if (worker.InstallCategory == InstallCategoryType.Upgrade)
            {
                if (installResult.Result)
                {
                    // If there is a GUI, show the Upgrade Complete message.
                    if (!rootSettings.Quiet)
                    {
                        this.ShowUpgradeCompleteMessage();
                        return;
                    }
                    else
                    {
                        // Quiet mode skips the completion dialog and closes the form directly.
                        this.Close();
                        return;
                    }
                }
                else
                {
                    this.EnableControls(true);
                    return;
                }
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// One handler serves events from ten adapters; UnSubscribeEvents must detach the same set,
        /// or a closed form stays referenced by the adapter that was missed.
        /// </summary>
        private void SubscribeEvents()
        {
            this.bootStrapperAdapter.BootstrapperEvent.EventOccurred += this.HandleEvent;
            this.stateServiceAdapter.StateServiceEvent.EventOccurred += this.HandleEvent;
            this.gatherLogsAdapter.GatherLogsEvent.EventOccurred += this.HandleEvent;
            this.telemetryServiceAdapter.SplunkEvent.EventOccurred += this.HandleEvent;
            this.databaseAdapter.DatabaseEvent.EventOccurred += this.HandleEvent;
            this.localConfigAdapter.LocalConfigDependencyEvent.EventOccurred += this.HandleEvent;
            this.windowsServiceAdapter.ToggleServicesEvent.EventOccurred += this.HandleEvent;
            this.batchAdapter.BatchEvent.EventOccurred += this.HandleEvent;
            this.downloadAdapter.DownloadEvent.EventOccurred += this.HandleEvent;
            this.chromePathFinderAdapter.ChromeEvent.EventOccurred += this.HandleEvent;
        }
        private void UnSubscribeEvents()
        {
            this.bootStrapperAdapter.BootstrapperEvent.EventOccurred -= this.HandleEvent;
            this.stateServiceAdapter.StateServiceEvent.EventOccurred -= this.HandleEvent;
            this.gatherLogsAdapter.GatherLogsEvent.EventOccurred -= this.HandleEvent;
            this.telemetryServiceAdapter.SplunkEvent.EventOccurred -= this.HandleEvent;
            this.databaseAdapter.DatabaseEvent.EventOccurred -= this.HandleEvent;
            this.localConfigAdapter.LocalConfigDependencyEvent.EventOccurred -= this.HandleEvent;
            this.windowsServiceAdapter.ToggleServicesEvent.EventOccurred -= this.HandleEvent;
            this.batchAdapter.BatchEvent.EventOccurred -= this.HandleEvent;
            this.downloadAdapter.DownloadEvent.EventOccurred -= this.HandleEvent;
            this.chromePathFinderAdapter.ChromeEvent.EventOccurred -= this.HandleEvent;
        }
        /// <summary>
        /// Updates the row whose ControlName matches the event's StepName, if any, then logs every
        /// event. The event goes to the visible list only when ShowMessageToUser is set, and to the
        /// log alone otherwise.
        /// </summary>
        private void HandleEvent(DoWorkState eventArgs)
        {
            if (eventArgs == null)
            {
                return;
            }

            StepStatusControl? statusControl = stepStatusControls.FirstOrDefault(s => s.ControlName == eventArgs.StepName);

            if (statusControl != null)
            {
                // Progress Text reset
                statusControl.ProgressErrorText = eventArgs.FailureReason;

                // Progress Image reset
                statusControl.SetStatus(eventArgs.ProgressState.ToString());
            }

            LogEventArgs logEventArgs = logEventAdapter.MapLogEventTypeToArgs(eventArgs.Message, eventArgs.LogEventType, null);

            if (eventArgs.ShowMessageToUser)
            {
                logEventAdapter.LogEvent(logEventArgs, listViewEvents);
            }
            else
            {
                logEventAdapter.LogEvent(logEventArgs);
            }
        }
        #endregion

        #region Designer
        /// <summary>
        /// Disposes the designer container when present, then lets the base Form dispose its
        /// controls and handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: an auto-sized header row with the description and start button over a
        /// split container holding the step rows and the event list. It also enables progress
        /// reporting and cancellation on the install worker; without them, ReportProgress and
        /// CancelAsync throw InvalidOperationException.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel = new TableLayoutPanel();
            this.flowLayoutPanelHeader = new FlowLayoutPanel();
            this.textDescription = new Label();
            this.buttonStartInstall = new Button();
            this.splitContainer1 = new SplitContainer();
            this.flowLayoutPanelList = new FlowLayoutPanel();
            this.listViewEvents = new ListView();
            this.columnHeaderTimstamp = new ColumnHeader();
            this.columnHeaderEvent = new ColumnHeader();
            this.columnHeaderMessage = new ColumnHeader();
            this.backgroundWorkerInstall = new BackgroundWorker();
            this.backgroundWorkerVersionCheck = new BackgroundWorker();
            this.tableLayoutPanel.SuspendLayout();
            this.flowLayoutPanelHeader.SuspendLayout();
            ((ISupportInitialize)this.splitContainer1).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.AutoSize = true;
            this.tableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel.Controls.Add(this.flowLayoutPanelHeader, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.splitContainer1, 0, 1);
            this.tableLayoutPanel.Dock = DockStyle.Fill;
            this.tableLayoutPanel.Location = new Point(0, 0);
            this.tableLayoutPanel.Margin = new Padding(4);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel.Size = new Size(1183, 720);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // flowLayoutPanelHeader
            // 
            this.flowLayoutPanelHeader.AutoSize = true;
            this.flowLayoutPanelHeader.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanelHeader.Controls.Add(this.textDescription);
            this.flowLayoutPanelHeader.Controls.Add(this.buttonStartInstall);
            this.flowLayoutPanelHeader.Dock = DockStyle.Fill;
            this.flowLayoutPanelHeader.Location = new Point(0, 0);
            this.flowLayoutPanelHeader.Margin = new Padding(0);
            this.flowLayoutPanelHeader.Name = "flowLayoutPanelHeader";
            this.flowLayoutPanelHeader.Padding = new Padding(5);
            this.flowLayoutPanelHeader.Size = new Size(1183, 75);
            this.flowLayoutPanelHeader.TabIndex = 0;
            this.flowLayoutPanelHeader.WrapContents = false;
            // 
            // textDescription
            // 
            this.textDescription.AutoSize = true;
            this.textDescription.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point);
            this.textDescription.Location = new Point(17, 15);
            this.textDescription.Margin = new Padding(12, 10, 5, 5);
            this.textDescription.Name = "textDescription";
            this.textDescription.Size = new Size(636, 50);
            this.textDescription.TabIndex = 0;
            this.textDescription.Text = "Use this installer to apply Operating System updates to a CosMx system.  \rEnsure no existing runs or uploads are in progress before proceeding.";
            // 
            // buttonStartInstall
            // 
            this.buttonStartInstall.Anchor = AnchorStyles.Top;
            this.buttonStartInstall.Location = new Point(663, 10);
            this.buttonStartInstall.Margin = new Padding(5);
            this.buttonStartInstall.Name = "buttonStartInstall";
            this.buttonStartInstall.Size = new Size(150, 50);
            this.buttonStartInstall.TabIndex = 42;
            this.buttonStartInstall.Text = "Start Upgrade";
            this.buttonStartInstall.UseVisualStyleBackColor = true;
            this.buttonStartInstall.Click += new EventHandler(this.buttonStartInstall_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(5, 80);
            this.splitContainer1.Margin = new Padding(5);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.AutoScroll = true;
            this.splitContainer1.Panel1.Controls.Add(this.flowLayoutPanelList);
            this.splitContainer1.Panel2.Controls.Add(this.listViewEvents);
            this.splitContainer1.Size = new Size(1173, 635);
            this.splitContainer1.SplitterDistance = 449;
            this.splitContainer1.SplitterWidth = 6;
            this.splitContainer1.TabIndex = 0;
            // 
            // flowLayoutPanelList
            // 
            this.flowLayoutPanelList.AutoScroll = true;
            this.flowLayoutPanelList.AutoSize = true;
            this.flowLayoutPanelList.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanelList.Dock = DockStyle.Fill;
            this.flowLayoutPanelList.FlowDirection = FlowDirection.TopDown;
            this.flowLayoutPanelList.Location = new Point(0, 0);
            this.flowLayoutPanelList.Margin = new Padding(4);
            this.flowLayoutPanelList.Name = "flowLayoutPanelList";
            this.flowLayoutPanelList.Size = new Size(1173, 449);
            this.flowLayoutPanelList.TabIndex = 0;
            this.flowLayoutPanelList.WrapContents = false;
            // 
            // listViewEvents
            // 
            this.listViewEvents.Columns.AddRange(new ColumnHeader[] {
                this.columnHeaderTimstamp,
                this.columnHeaderEvent,
                this.columnHeaderMessage});
            this.listViewEvents.Dock = DockStyle.Fill;
            this.listViewEvents.GridLines = true;
            this.listViewEvents.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listViewEvents.Location = new Point(0, 0);
            this.listViewEvents.Margin = new Padding(5);
            this.listViewEvents.MultiSelect = false;
            this.listViewEvents.Name = "listViewEvents";
            this.listViewEvents.Size = new Size(1173, 180);
            this.listViewEvents.TabIndex = 0;
            this.listViewEvents.UseCompatibleStateImageBehavior = false;
            this.listViewEvents.View = View.Details;
            // 
            // columnHeaderTimstamp
            // 
            this.columnHeaderTimstamp.Text = "Time";
            this.columnHeaderTimstamp.Width = 140;
            // 
            // columnHeaderEvent
            // 
            this.columnHeaderEvent.Text = "Event";
            this.columnHeaderEvent.Width = 120;
            // 
            // columnHeaderMessage
            // 
            this.columnHeaderMessage.Text = "Message";
            this.columnHeaderMessage.Width = 525;
            // 
            // backgroundWorkerInstall
            // 
            this.backgroundWorkerInstall.WorkerReportsProgress = true;
            this.backgroundWorkerInstall.WorkerSupportsCancellation = true;
            this.backgroundWorkerInstall.DoWork += new DoWorkEventHandler(this.backgroundWorkerInstall_DoWork);
            this.backgroundWorkerInstall.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorkerInstall_ProgressChanged);
            this.backgroundWorkerInstall.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorkerInstall_RunWorkerCompleted);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new SizeF(144F, 144F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(1183, 720);
            this.Controls.Add(this.tableLayoutPanel);
            this.Margin = new Padding(5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "CosMx OS Updates Installer";
            this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new EventHandler(this.MainForm_Load);
            this.ResizeEnd += new EventHandler(this.MainForm_ResizeEnd);
            this.VisibleChanged += new EventHandler(this.MainForm_VisibleChanged);
            this.Resize += new EventHandler(this.MainForm_Resize);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.flowLayoutPanelHeader.ResumeLayout(false);
            this.flowLayoutPanelHeader.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)this.splitContainer1).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
