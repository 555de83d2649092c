/*
 * Outcome of a service status query: starts as success with no error and an empty
 * SMIWindowsService list.
 */
using System.Collections.Generic;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Configuration
{
    public class ServicesStatusResult
    {
        public bool Result { get; set; } = true;

        public string Error { get; set; }

        public List<SMIWindowsService> Services { get; set; } = new List<SMIWindowsService>();
    }
}
