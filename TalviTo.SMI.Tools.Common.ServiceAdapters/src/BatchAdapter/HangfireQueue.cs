/*
 * Plain holder for one row of HangfireQueueReport: a queue name and its item count, kept as a
 * long.
 */
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.BatchAdapter
{
    public class HangfireQueue
    {
        public string QueueName { get; set; }
        public long QueueCount { get; set; }
    }
}
