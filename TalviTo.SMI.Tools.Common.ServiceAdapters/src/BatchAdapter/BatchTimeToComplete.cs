/*
 * Plain holder for one row of BatchTimeToCompleteReport: a batch's ids, numeric status, schema
 * name, file count, an age kept as a string, and its creation, status and last-modified UTC times.
 */
using TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;
using System;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.BatchAdapter
{
	public class BatchTimeToComplete
	{
		public int FileCount { get; set; }
		public string Age { get; set; }
		public Guid? BatchId { get; set; }
		public int Status { get; set; }
		public Guid? MeridianBatchId { get; set; }
		public Guid? EntityId { get; set; }
		public string SchemaName { get; set; }
		public DateTime StatusCreatedOnUtc { get; set; }
		public DateTime LastModifiedUtc { get; set; }
		public DateTime CreatedUtc { get; set; }
	}
}
