/*
 * Holds a list of chat messages, a model name and three nullable tuning numbers, where null means
 * the number was not given.
 */
using System.Collections.Generic;

namespace BimlFlex.Controllers
{
    public class DirectBrokerRequestBody
    {
        public IEnumerable<Message> messages { get; set; }
        public string model { get; set; }
        public float? temperature { get; set; }
        public float? frequencyPenalty { get; set; }
        public float? presencePenalty { get; set; }
    }
}
