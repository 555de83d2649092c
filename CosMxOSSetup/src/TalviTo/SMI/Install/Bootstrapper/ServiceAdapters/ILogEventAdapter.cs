/*
 * Declares how adapter messages become LogEventArgs and how those are written to the log,
 * optionally also to a ListView.
 */
using System;
using System.Windows.Forms;
using TalviTo.SMI.Common.ServiceAdapters.Models;
using TalviTo.SMI.Tools.Common.ServiceAdapters.Models;

namespace TalviTo.SMI.Install.Bootstrapper.ServiceAdapters
{
    public interface ILogEventAdapter
    {
        LogEventArgs MapLogEventTypeToArgs(string message, LogEventType logEventType, Exception? exception);
        void LogEvent(LogEventArgs args);
        void LogEvent(LogEventArgs args, ListView listView);
    }
}
