/*
 * Maps one row of app.Versions, a customer-scoped version that entities such as Project, Setting
 * and TestCase reference through VersionUID. Its collections gather the batches, columns,
 * configurations, connections, lineage rows, objects, parameters, projects, settings and test
 * cases of the version. Inside BimlFlex.Data the name Version refers to this class, not
 * System.Version, because types in the enclosing namespace take precedence over imported ones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BimlFlex.Data
{
    [Table("app.Versions")]
    public class Version : ISoftDelete
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public Guid UID { get; set; }
        [Required]
        [StringLength(50)]
        public string Name { get; set; }
        public Guid CustomerUID { get; set; }
        /// <summary>
        /// Unlike IsDeleted, this flag is not nullable, so each version row is either current or
        /// not.
        /// </summary>
        public bool IsCurrent { get; set; }
        /// <summary>
        /// The date column type keeps only the day, so any time-of-day part is lost on save.
        /// </summary>
        [Column(TypeName = "date")]
        public DateTime EffectiveFromDate { get; set; }
        /// <summary>
        /// Nullable, so a version can have no end date.
        /// </summary>
        [Column(TypeName = "date")]
        public DateTime? EffectiveToDate { get; set; }
        [StringLength(1000)]
        public string Comments { get; set; }
        public bool? IsDeleted { get; set; }
        [Column(TypeName = "datetime2")]
        public DateTime? RowLastModified { get; set; }
        [Column(TypeName="timestamp")]
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        [MaxLength(8)]
        public byte[] RowVersion { get; set; }
        
        [ForeignKey("CustomerUID")]
        public virtual Customer Customer { get; set; }
        
        /// <summary>
        /// Each collection starts as an empty set, so a newly created version begins with empty,
        /// non-null collections.
        /// </summary>
        public virtual ICollection<Batch> Batches { get; set; } = new HashSet<Batch>();
        
        public virtual ICollection<Column> Columns { get; set; } = new HashSet<Column>();
        
        /// <summary>
        /// Configurations, DataTypeMappings and Settings are tied by name to the Version navigation
        /// on their entities; the other collections are paired by Entity Framework conventions.
        /// </summary>
        [InverseProperty("Version")]
        public virtual ICollection<Configuration> Configurations { get; set; } = new HashSet<Configuration>();
        
        public virtual ICollection<Connection> Connections { get; set; } = new HashSet<Connection>();
        
        public virtual ICollection<CustomAttribute> CustomAttributes { get; set; } = new HashSet<CustomAttribute>();
        
        public virtual ICollection<DataLineageColumn> DataLineageColumns { get; set; } = new HashSet<DataLineageColumn>();
        
        public virtual ICollection<DataLineageObject> DataLineageObjects { get; set; } = new HashSet<DataLineageObject>();
        
        [InverseProperty("Version")]
        public virtual ICollection<DataTypeMapping> DataTypeMappings { get; set; } = new HashSet<DataTypeMapping>();
        
        public virtual ICollection<BimlFlexObject> Objects { get; set; } = new HashSet<BimlFlexObject>();
        
        public virtual ICollection<Parameter> Parameters { get; set; } = new HashSet<Parameter>();
        
        public virtual ICollection<Project> Projects { get; set; } = new HashSet<Project>();
        
        [InverseProperty("Version")]
        public virtual ICollection<Setting> Settings { get; set; } = new HashSet<Setting>();
        
        public virtual ICollection<TestCase> TestCases { get; set; } = new HashSet<TestCase>();
        
        
    }
}
