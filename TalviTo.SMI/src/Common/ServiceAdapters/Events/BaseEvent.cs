using TalviTo.SMI.Common.ServiceAdapters.Models;

namespace TalviTo.SMI.Common.ServiceAdapters.Events;

/// <summary>
/// Publishes a DoWorkState to the subscribers of EventOccurred. Subscribers run synchronously on
/// the thread that triggers the event, so UI subscribers marshal to their own thread.
/// </summary>
public class BaseEvent
{
    public event Action<DoWorkState> EventOccurred;

    public void TriggerEvent(DoWorkState state)
    {
        EventOccurred?.Invoke(state);
    }
}
