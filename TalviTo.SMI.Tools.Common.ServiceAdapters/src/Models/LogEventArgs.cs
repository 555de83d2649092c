namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Models
{
    using System;
    using System.Drawing;
    using Microsoft.Extensions.Logging;
    using TalviTo.SMI.Common.ServiceAdapters.Models;

    /// <summary>
    /// Log event args
    /// </summary>
    public class LogEventArgs
    {
        /// <summary>
        /// Gets or sets message
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets exception.
        /// </summary>
        public Exception Exception { get; set; }

        /// <summary>
        /// Gets or sets log event type.
        /// </summary>
        public LogEventType LogEventType { get; set; }

        /// <summary>
        /// Gets or sets log level.
        /// </summary>
        public LogLevel LogLevel { get; set; } = LogLevel.Information;

        /// <summary>
        /// Gets or sets color
        /// </summary>
        public Color Color { get; set; } = Color.White;

        /// <summary>
        /// Setup error description + LogEventType + LogLevel
        /// </summary>
        /// <param name="error">Log error description.</param>
        public void SetupError(string error)
        {
            // Each Setup method sets message, event type, log level and color together so they
            // never disagree. Calling another Setup replaces all four.
            Message = error;
            LogEventType = LogEventType.Error;
            LogLevel = LogLevel.Error;
            Color = Color.LightPink;
        }

        /// <summary>
        /// Setup success description + LogEventType + LogLevel
        /// </summary>
        /// <param name="msg">Log success message.</param>
        public void SetupSuccess(string msg)
        {
            // Success has no log level of its own. It logs at Information and is told apart only
            // by event type and green color.
            Message = msg;
            LogEventType = LogEventType.Success;
            LogLevel = LogLevel.Information;
            Color = Color.LightGreen;
        }

        /// <summary>
        /// Setup warning description + LogEventType + LogLevel
        /// </summary>
        /// <param name="msg">Log warning description.</param>
        public void SetupWarning(string msg)
        {
            Message = msg;
            LogEventType = LogEventType.Warning;
            LogLevel = LogLevel.Warning;
            Color = Color.Yellow;
        }

        /// <summary>
        /// Setup informational description + LogEventType + LogLevel
        /// </summary>
        /// <param name="msg">Log informational description.</param>
        public void SetupInformation(string msg)
        {
            // Level and color here match the property defaults. A new instance therefore logs and
            // displays like an informational entry.
            Message = msg;
            LogEventType = LogEventType.Information;
            LogLevel = LogLevel.Information;
            Color = Color.White;
        }
    }
}
