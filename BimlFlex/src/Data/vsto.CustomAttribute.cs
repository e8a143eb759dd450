/*
 * An Entity Framework entity for one row of vsto.CustomAttributes. It stores an attribute key,
 * value and property against plain text columns that name a project, batch, connection, object and
 * column, not against navigation properties.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace BimlFlex.Data
{
    [Table("vsto.CustomAttributes")]
    public class vstoCustomAttribute
    {
        public string UID { get; set; }

        public string Project { get; set; }
        public string Batch { get; set; }
        public string Connection { get; set; }
        public string Object { get; set; }
        public string ColumnName { get; set; }
        public string AttributeKey { get; set; }
        public string AttributeValue { get; set; }
        public string AttributeProperty { get; set; }
        public string Description { get; set; }
        public string IsDeleted { get; set; }
        public DateTime? RowLastModified { get; set; }
        public string ClonedFromUID { get; set; }
        public string CustomerUID { get; set; }
        public string VersionName { get; set; }
        public string ChangeSet { get; set; }
        public DateTime? ChangeDate { get; set; }
        public string RowChangeType { get; set; }

        #region Id
        /// <summary>
        /// Only id carries [Key], so UID is an ordinary column, and Entity Framework tracks,
        /// updates and deletes rows by the generated id.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long id { get; set; }
        #endregion

    }
}
