/*
 * Batch limits and lookups: a maximum file count defaulting to 15000, named StateQuery entries,
 * and a JSON directory.
 */
using System.Collections.Generic;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration
{
    public class BatchSettings
    {
        public int MaxBatchFileCount { get; set; } = 15000;

        public Dictionary<string, StateQuery> AllowableBatchQueries { get; set; }

        public string BatchJsonDirectory { get; set; }
    }
}
