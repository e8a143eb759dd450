/*
 * An Entity Framework entity for one row of vsto.Connections, with one auto-property per column.
 * Text columns stay strings even where the name suggests a number or a flag, and the long id is
 * the generated key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace BimlFlex.Data
{
    [Table("vsto.Connections")]
    public class vstoConnection
    {
        public string UID { get; set; }

        public string Connection { get; set; }
        public string ConnectionString { get; set; }
        public string Catalog { get; set; }
        public string ConnectionType { get; set; }
        public string SystemType { get; set; }
        public string IntegrationStage { get; set; }
        public string RecordSource { get; set; }
        public string FilePath { get; set; }
        public string FilePattern { get; set; }
        public string PersistHistory { get; set; }
        /// <summary>
        /// The thread count is a string, so it must be parsed before numeric use. int.Parse throws
        /// on an empty or non-numeric value, while int.TryParse returns false for it instead.
        /// </summary>
        public string NoOfThreads { get; set; }
        public string ExcludeFromModel { get; set; }
        public string DataSource { get; set; }
        public string Provider { get; set; }
        public string OleDbConnection { get; set; }
        public string AdoNetConnection { get; set; }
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
        /// The database assigns id on insert. A new entity keeps 0 until SaveChanges, and then
        /// Entity Framework writes the generated value back into it.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long id { get; set; }
        #endregion

    }
}
