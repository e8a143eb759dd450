/*
 * Holds a schema name together with the associations and entities built for it from database
 * metadata.
 */
using System.Collections.Generic;

namespace BimlFlex.Data.Model
{
    public class Schema
    {
        public string Name { get; set; }

        public AssociativeArray<Association> Associations { get; set; }

        public AssociativeArray<Entity> Entities { get; set; }
    }
}
