using System;

namespace BimlFlex.Data.Context
{
    /// <summary>
    /// The scope of a request, sent as JSON in the Global-Filter header: the customer and version
    /// whose rows are seen and written, whether soft-deleted rows are seen, and the client's
    /// options of what its lists show.
    /// </summary>
    public class GlobalFilter
    {
        public Guid? customer { get; set; }

        public Guid? version { get; set; }

        public bool isDeleted { get; set; }

        public string userName { get; set; }

        public GlobalFilterConnection connection { get; set; }
    }

    public class GlobalFilterConnection
    {
        public bool myExclusions { get; set; }

        public bool showDeleted { get; set; }

        public bool showExcluded { get; set; }
    }
}
