/*
 * Carries messages, a model and tuning numbers, here non-nullable with snake_case penalty names,
 * plus a stream flag.
 */
using System.Collections.Generic;

namespace BimlFlex.Controllers
{
    public class DirectBrokerRequestContent
    {
        public IEnumerable<Message> messages { get; set; }
        public float temperature { get; set; }
        public bool stream { get; set; }
        public string model { get; set; }
        public float frequency_penalty { get; set; }
        public float presence_penalty { get; set; }
    }
}
