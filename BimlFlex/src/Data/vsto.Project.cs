/*
 * An Entity Framework entity for one row of vsto.Projects. Its source, stage, persistent stage,
 * target stage and target connections are separate string columns that hold names, not navigation
 * links to vstoConnection entities.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace BimlFlex.Data
{
    [Table("vsto.Projects")]
    public class vstoProject
    {
        public string UID { get; set; }

        public string Project { get; set; }
        /// <summary>
        /// ParentProject is a plain string. Any match to another project row is made by the code
        /// that reads it, not by this mapping.
        /// </summary>
        public string ParentProject { get; set; }
        public string SourceConnection { get; set; }
        public string StageConnection { get; set; }
        public string PersistentStageConnection { get; set; }
        public string TargetStageConnection { get; set; }
        public string TargetConnection { get; set; }
        public string Batch { get; set; }
        public string IntegrationTemplate { get; set; }
        public string ExcludeFromModel { get; set; }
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
        /// id is the primary key from the database identity column. Because of
        /// DatabaseGeneratedOption.Identity, Entity Framework leaves it out of the insert, so a
        /// value set before insert is not stored.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long id { get; set; }
        #endregion

    }
}
