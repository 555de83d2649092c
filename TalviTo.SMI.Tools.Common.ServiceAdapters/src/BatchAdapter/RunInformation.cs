/*
 * Flat view of a run built from a Run: its id, its creation time and one FlowCellInformation for
 * each of its flow cells. The parameterless constructor and a null Run both leave FlowCells as an
 * empty list.
 */
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;
using System;
using System.Collections.Generic;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.BatchAdapter
{
    public class RunInformation
    {
        public Guid? RunId { get; set; }
        public DateTime CreatedUtc { get; set; }
        public string BaseDirectory { get; set; }
        public List<FlowCellInformation> FlowCells { get; set; } = new List<FlowCellInformation>();

        public RunInformation()
        {
        }

        public RunInformation(Run run)
        {
            if (run != null)
            {
                RunId = run.RunId;
                CreatedUtc = run.CreatedUtc;
                BaseDirectory = "";
                // Replaces the list from the initializer. Each flow cell goes through
                // FlowCellInformation, so a null entry becomes an entry with default values.
                FlowCells = new List<FlowCellInformation>();
                foreach (var flowcell in run.FlowCells)
                {
                    FlowCells.Add(new FlowCellInformation(flowcell));
                }
            }
        }
    }
}
