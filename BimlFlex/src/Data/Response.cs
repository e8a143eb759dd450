using System.Collections.Generic;

namespace BimlFlex.Data
{
    /// <summary>
    /// Represents a property bag response.
    /// </summary>
    public class Response
    {

        /// <summary>
        /// Gets or sets the properties.
        /// </summary>
        /// <value>
        /// The properties.
        /// </value>
        public IDictionary<string, object> Properties { get; set; }
    }
}
