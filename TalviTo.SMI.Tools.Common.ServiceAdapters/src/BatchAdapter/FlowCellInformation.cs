/*
 * Flat view of a flow cell built from a FlowCell: its id, creation time, slide id, slot and
 * field-of-view count. A null FlowCell leaves every property at its default.
 */
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;
using System;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.BatchAdapter
{
    public class FlowCellInformation
    {
        public Guid? FlowCellId { get; set; }
        public DateTime CreatedUtc { get; set; }
        public string SlideId { get; set; }
        public int FovCount { get; set; }
        public int Slot { get; set; }

        public FlowCellInformation()
        {
        }

        public FlowCellInformation(FlowCell fc)
        {
            if (fc != null)
            {
                FlowCellId = fc.FlowCellId;
                CreatedUtc = fc.CreatedUtc;
                SlideId = fc.SlideId;
                // A missing slot number is stored as 0.
                Slot = fc.SlotNumber.HasValue ? fc.SlotNumber.Value : 0;
                // A null FieldOfViews list counts as zero.
                FovCount = fc.FieldOfViews != null ? fc.FieldOfViews.Count : 0;
            }
        }
    }
}
