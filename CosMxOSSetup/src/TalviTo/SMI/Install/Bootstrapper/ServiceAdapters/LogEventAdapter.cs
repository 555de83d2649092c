/*
 * Turns a message and its LogEventType into LogEventArgs, then writes them through ILogger. The
 * ListView overload always logs first. It then adds a coloured row holding the local time, the
 * event type name and the message, unless the list is already disposed.
 */
using System;
using System.Windows.Forms;
using Microsoft.Extensions.Logging;
using TalviTo.SMI.Common.ServiceAdapters.Models;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Models;

namespace TalviTo.SMI.Install.Bootstrapper.ServiceAdapters
{
    /// <summary>
    /// Writes adapter events to the log and, when a list view is given, to the window's event
    /// list. Events come from worker threads, so the list is updated on the UI thread.
    /// </summary>
    public class LogEventAdapter : ILogEventAdapter
    {
        /// <summary>
        /// Injected logger; it is the only output of the single-argument LogEvent.
        /// </summary>
        private readonly ILogger<LogEventAdapter> _logger;

        public LogEventAdapter(ILogger<LogEventAdapter> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// The synonyms of a severity (Error/ERROR/ErrorLog, Warn/WARN/Warning/FailWarning) get the
        /// same level and colour; debug-like types are logged at Debug.
        /// </summary>
        public LogEventArgs MapLogEventTypeToArgs(string message, LogEventType logEventType, Exception? exception)
        {
            var args = new LogEventArgs();
            switch (logEventType)
            {
                case LogEventType.Error:
                case LogEventType.ERROR:
                case LogEventType.ErrorLog:
                    args.SetupError(message);
                    break;
                case LogEventType.Warn:
                case LogEventType.WARN:
                case LogEventType.Warning:
                case LogEventType.FailWarning:
                    args.SetupWarning(message);
                    break;
                case LogEventType.Success:
                    args.SetupSuccess(message);
                    break;
                case LogEventType.Debug:
                case LogEventType.Trace:
                    args.SetupInformation(message);
                    // This is set after SetupInformation so that Debug overrides whatever level
                    // that helper assigned.
                    args.LogLevel = LogLevel.Debug;
                    break;
                default:
                    // Any type not listed above falls back to information.
                    args.SetupInformation(message);
                    break;
            }
            // The exception is attached after the switch, so every branch keeps it, null included.
            args.Exception = exception;
            return args;
        }

        public void LogEvent(LogEventArgs args)
        {
            // Exception may be null. Message is passed as the logger's message template.
            _logger.Log(args.LogLevel, args.Exception, args.Message);
        }

        public void LogEvent(LogEventArgs args, ListView listView)
        {
            // Logging comes before the disposed check, so a message is still logged after the
            // window's list is gone.
            LogEvent(args);

            if (listView.IsDisposed)
            {
                return;
            }
            // Calls from worker threads are posted to the list's UI thread with BeginInvoke, which
            // does not wait, so the caller is not blocked.
            if (listView.InvokeRequired)
            {
                listView.BeginInvoke((MethodInvoker)delegate { AddItem(args, listView); });
            }
            else
            {
                AddItem(args, listView);
            }
        }

        private static void AddItem(LogEventArgs args, ListView listView)
        {
            // The time is read when AddItem runs. After BeginInvoke that is when the UI thread
            // gets to it, not when the event was logged. A null message shows as an empty cell.
            var item = new ListViewItem(new[] { DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), args.LogEventType.ToString(), args.Message ?? "" })
            {
                BackColor = args.Color
            };
            listView.Items.Add(item);
            // Scrolls the list so the newest row is in view.
            item.EnsureVisible();
        }
    }
}
