/*
 * An Entity Framework entity for one row of vsto.Versions. It holds the version name, effective
 * dates, current flag, comments, and last clone and merge markers, plus the change-tracking
 * columns and a generated key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace BimlFlex.Data
{
    [Table("vsto.Versions")]
    public class vstoVersion
    {
        public string UID { get; set; }

        public string Version { get; set; }
        /// <summary>
        /// The effective, clone and merge values are strings, not DateTime?. Comparing them
        /// compares text, so they order correctly only when every value has the same fixed-width
        /// layout.
        /// </summary>
        public string EffectiveFromDate { get; set; }
        public string EffectiveToDate { get; set; }
        public string IsCurrent { get; set; }
        public string Comments { get; set; }
        public string LastClonedOn { get; set; }
        public string LastMergedOn { get; set; }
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
