/*
 * Maps one row of app.Projects for Entity Framework, linking a project to its customer, version,
 * batch, integration template and up to five connections. The source connection, target connection
 * and template use non-nullable keys, so they are required; the stage connections, batch and
 * parent project are optional. ParentProject and ChildProjects form a self-referencing tree
 * through ParentProjectUID, and Objects pairs with the Project navigation on BimlFlexObject.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BimlFlex.Data
{
    [Table("app.Projects")]
    public class Project : ISoftDelete, ISpecialFilter
    {
        /// <summary>
        /// Identity generation means the database supplies the key on insert, not the code.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public Guid UID { get; set; }
        [Required]
        [StringLength(100)]
        public string Name { get; set; }
        public Guid CustomerUID { get; set; }
        public Guid VersionUID { get; set; }
        public Guid? ParentProjectUID { get; set; }
        public Guid SourceConnectionUID { get; set; }
        public Guid? StageConnectionUID { get; set; }
        public Guid? PersistentStageConnectionUID { get; set; }
        public Guid? TargetStageConnectionUID { get; set; }
        public Guid TargetConnectionUID { get; set; }
        public Guid? BatchUID { get; set; }
        public bool? ExcludeFromModel { get; set; }
        public short IntegrationTemplateId { get; set; }
        [StringLength(2000)]
        public string Description { get; set; }
        public bool? IsDeleted { get; set; }
        [Column(TypeName = "datetime2")]
        public DateTime? RowLastModified { get; set; }
        /// <summary>
        /// The database computes this value, and Entity Framework reads it back after saves instead
        /// of writing it.
        /// </summary>
        [Column(TypeName="timestamp")]
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        [MaxLength(8)]
        public byte[] RowVersion { get; set; }
        
        
        /// <summary>
        /// This has no ForeignKey attribute, so Entity Framework matches it to a key property by
        /// its own conventions; Version below is linked the same way.
        /// </summary>
        public virtual Batch Batch { get; set; }
        
        [ForeignKey("PersistentStageConnectionUID")]
        public virtual Connection PersistentStageConnection { get; set; }
        
        [ForeignKey("SourceConnectionUID")]
        public virtual Connection SourceConnection { get; set; }
        
        [ForeignKey("StageConnectionUID")]
        public virtual Connection StageConnection { get; set; }
        
        [ForeignKey("TargetConnectionUID")]
        public virtual Connection TargetConnection { get; set; }
        
        [ForeignKey("TargetStageConnectionUID")]
        public virtual Connection TargetStageConnection { get; set; }
        
        [ForeignKey("CustomerUID")]
        public virtual Customer Customer { get; set; }
        
        [ForeignKey("ParentProjectUID")]
        public virtual Project ParentProject { get; set; }
        
        /// <summary>
        /// Resolves to BimlFlex.Data.Version, because types in the enclosing namespace take
        /// precedence over System.Version brought in by the using directive.
        /// </summary>
        public virtual Version Version { get; set; }
        
        [ForeignKey("IntegrationTemplateId")]
        public virtual IntegrationTemplate IntegrationTemplate { get; set; }
        
        /// <summary>
        /// Collections start as empty sets, so items can be added to a new project without a null
        /// check.
        /// </summary>
        public virtual System.Collections.Generic.ICollection<CustomAttribute> CustomAttributes { get; set; } = new HashSet<CustomAttribute>();
        
        [InverseProperty("Project")]
        public virtual System.Collections.Generic.ICollection<BimlFlexObject> Objects { get; set; } = new HashSet<BimlFlexObject>();
        
        [InverseProperty("ParentProject")]
        public virtual System.Collections.Generic.ICollection<Project> ChildProjects { get; set; } = new HashSet<Project>();
        
        
    }
}
