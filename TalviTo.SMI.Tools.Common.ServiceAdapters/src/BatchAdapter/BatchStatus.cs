/*
 * Plain holder for one row of GetBatchStatusReport: a numeric status, a type label, a run id and a
 * count.
 */
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;
using System;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.BatchAdapter
{
	public class BatchStatus
	{
        public int Status { get; set; }
        public string Type { get; set; }
        public Guid? RunId { get; set; }
        public int Count { get; set; }
	}
}
