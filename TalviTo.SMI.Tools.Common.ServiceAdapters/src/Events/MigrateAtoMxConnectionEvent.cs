/*
 * Declares MigrateAtoMxConnectionEvent as a member-less subclass of BaseEvent.
 */
#nullable enable

using TalviTo.SMI.Common.ServiceAdapters.Events;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Events
{
    public class MigrateAtoMxConnectionEvent : BaseEvent
    {
    }
}
