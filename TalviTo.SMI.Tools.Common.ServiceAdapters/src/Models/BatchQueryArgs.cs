namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Models
{
    using System;
    using System.Collections.Generic;
    using TalviTo.SMI.Tools.Common.ServiceClients.Models;
    using ApplicationService = TalviTo.SMI.Tools.Common.ServiceClients.Models.ApplicationService;

    /// <summary>
    /// Parameters used for query of batch information
    /// </summary>
    public class BatchQueryArgs
    {
        /// <summary>
        /// Gets or sets the Id of the run to query.
        /// </summary>
        public Guid RunId { get; set; }

        /// <summary>
        /// Gets or sets the Id of the batch to query.
        /// </summary>
        public Guid BatchId { get; set; }

        /// <summary>
        /// Gets or sets the flow cell ids to filter
        /// </summary>
        public List<Guid> FlowCellIds { get; set; } = new List<Guid>();

        /// <summary>
        /// Gets or sets the query type.
        /// </summary>
        public BatchQueryType BatchQueryType { get; set; }

        /// <summary>
        /// Gets or sets the batch status to filter on.
        /// </summary>
        public ApplicationService.TransmissionStatus Status { get; set; }
    }
}
