/*
 * An Entity Framework entity that maps each row of the vsto.Configurations table onto
 * auto-properties. Almost every column is a nullable string, including the ones that look like
 * flags or ordering values, so callers parse or compare the text themselves. Only the two
 * timestamps and the long id are typed, and the database generates the id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace BimlFlex.Data
{
    [Table("vsto.Configurations")]
    public class vstoConfiguration
    {
        public string UID { get; set; }

        public string ConfigurationKey { get; set; }
        public string ConfigurationValue { get; set; }
        public string ConfigurationDataType { get; set; }
        public string ConfigurationDefault { get; set; }
        public string ConfigurationGrouping { get; set; }
        /// <summary>
        /// This is text, so sorting by it uses string order. For example, "10" sorts before "9"
        /// unless the values are padded to one width or parsed to numbers first.
        /// </summary>
        public string ConfigurationOrder { get; set; }
        public string SqlSourceExpression { get; set; }
        public string SqlTargetExpression { get; set; }
        public string SsisDataflowExpression { get; set; }
        public string AdfDataflowExpression { get; set; }
        public string IsNullable { get; set; }
        public string StagingAttribute { get; set; }
        public string PersistentStagingAttribute { get; set; }
        public string HubAttribute { get; set; }
        public string SatelliteAttribute { get; set; }
        public string LinkAttribute { get; set; }
        public string DimAttribute { get; set; }
        public string FactAttribute { get; set; }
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
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long id { get; set; }
        #endregion

    }
}
