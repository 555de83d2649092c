namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Models
{
    using System.Collections.Generic;
    using TalviTo.SMI.Tools.Common.ServiceAdapters.BatchAdapter;

    /// <summary>
    /// Batch query results
    /// </summary>
    public class BatchQueryResults
    {
        /// <summary>
        /// Gets of sets the status report.
        /// </summary>
        public List<BatchStatus> StatusReport { get; set; }

        /// <summary>
        /// Gets or sets the batch query type.
        /// </summary>
        public BatchQueryType BatchQueryType { get; set; }

        /// <summary>
        /// Gets or sets the error report.
        /// </summary>
        public List<BatchInformation> ErrorReport { get; set; }

        /// <summary>
        /// Gets or sets the hangfire report.
        /// </summary>
        public List<HangfireQueue> HangfireReport { get; set; }

        /// <summary>
        /// Gets or sets the time complete report.
        /// </summary>
        public List<BatchTimeToComplete> TimeToCompleteReport { get; set; }

        /// <summary>
        /// Gets or sets the batch information result.
        /// </summary>
        public BatchInformation Batch { get; set; }

        /// <summary>
        /// Gets or sets the run information result.
        /// </summary>
        public RunInformation Run { get; set; }
    }
}
