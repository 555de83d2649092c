namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Models
{
    using System;

    /// <summary>
    /// State query args
    /// </summary>
    public class StateQueryArgs
    {
        /// <summary>
        /// Query type.
        /// </summary>
        public StateQueryType StateQueryType { get; set; }

        /// <summary>
        /// Gets or sets a <see cref="Guid"/> indicating the flow cell to query.
        /// </summary>
        public Guid FlowcellId { get; set; }
    }
}
