/*
 * Holds one row of a business entity relationship list result, linking a business entity to a
 * related one by GUID, scoped by customer and an optional version.
 */
using System;

namespace BimlFlex.Database.ResultModel
{
    public class appBusinessEntityRelationshipList_Result
    {
        public Guid UID { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
        public bool? IsDeleted { get; set; }
        public DateTime? RowLastModified { get; set; }
        public Guid CustomerUID { get; set; }
        public Guid? VersionUID { get; set; }
        public Guid BusinessEntityUID { get; set; }
        public Guid RelatedBusinessEntityUID { get; set; }
    }
}
