/*
 * Carries one custom attribute row whose ConnectionUID, ObjectUID, ProjectUID, BatchUID and
 * ColumnUID are nullable Guid links, so a row can leave any of them unset.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetCustomAttributeList_Result
    {
        public System.Guid UID { get; set; }
        public string AttributeKey { get; set; }
        public Nullable<System.Guid> ConnectionUID { get; set; }
        public Nullable<System.Guid> ObjectUID { get; set; }
        public Nullable<System.Guid> ProjectUID { get; set; }
        /// <summary>
        /// AttributeTypeId may be null, unlike UID, which always holds a Guid value.
        /// </summary>
        public Nullable<short> AttributeTypeId { get; set; }
        public string AttributeValue { get; set; }
        public string AttributeProperty { get; set; }
        public Nullable<System.Guid> BatchUID { get; set; }
        public Nullable<System.Guid> ColumnUID { get; set; }
    }
}
