/*
 * String-keyed dictionary that serializes its contents through the Items property.
 */
using System.Linq;
using System.Runtime.Serialization;

namespace System.Collections.Generic
{
    [DataContract]
    public class AssociativeArray<TValue> : Dictionary<string, TValue>
    {
        [DataMember]
        public IDictionary<string, object> Items
        {
            // Builds a new copy on each read, so edits to the returned dictionary do not reach
            // this one.
            get { return Keys.ToDictionary(k => k, k => (object) this[k]); }
            set
            {
                // Adds or overwrites entries without clearing existing keys; a value that cannot
                // be cast to TValue throws InvalidCastException.
                foreach (var pair in value)
                    this[pair.Key] = (TValue) pair.Value;
            }
        }
    }
}
