using Serilog.Core;
using Serilog.Events;

namespace TalviTo.SMI.Tools.Install.Bootstrapper
{
    /// <summary>
    /// Adds the event's time in UTC as the property "UtcTimestamp".
    /// </summary>
    public class UtcTimestampEnricher : ILogEventEnricher
    {
        public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory)
        {
            logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty("UtcTimestamp", logEvent.Timestamp.UtcDateTime));
        }
    }
}
