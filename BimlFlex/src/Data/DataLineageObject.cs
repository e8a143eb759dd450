/*
 * Maps one row of app.DataLineageObjects, which links a source object to a target object within
 * one customer and version. Both ends are nullable keys, and each is bound to its BimlFlexObject
 * navigation by a ForeignKeyAttribute.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BimlFlex.Data
{
    // app.DataLineageObjects
    [System.ComponentModel.DataAnnotations.Schema.TableAttribute("app.DataLineageObjects")]
    public class DataLineageObject : ISoftDelete, ISpecialFilter
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public System.Guid UID { get; set; } // UID (Primary key)
        public System.Guid CustomerUID { get; set; } // CustomerUID
        public System.Guid VersionUID { get; set; } // VersionUID
        public System.Guid? SourceObjectUID { get; set; } // SourceObjectUID
        public System.Guid? TargetObjectUID { get; set; } // TargetObjectUID
        [StringLength(4000)]
        public string Comments { get; set; } // Comments (length: 4000)
        public bool? IsDeleted { get; set; } // IsDeleted
        [Column(TypeName = "datetime2")]
        public DateTime? RowLastModified { get; set; } // RowLastModified
        [DatabaseGenerated(DatabaseGeneratedOption.Computed), Column(TypeName = "timestamp"), MaxLength(8)]
        public byte[] RowVersion { get; set; } // RowVersion (Auto-generated)

        //  Foreign keys

        public virtual BimlFlex.Data.Customer Customer { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute("SourceObjectUID")]
        public virtual BimlFlex.Data.BimlFlexObject SourceObject { get; set; } // FK_DataLineageObjects_SourceObject

        [System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute("TargetObjectUID")]
        public virtual BimlFlex.Data.BimlFlexObject TargetObject { get; set; } // FK_DataLineageObjects_TargetObject

        /// <summary>
        /// Like Customer above, Version has no ForeignKeyAttribute, so its link to VersionUID rests
        /// on the mapper's conventions or configuration.
        /// </summary>
        public virtual BimlFlex.Data.Version Version { get; set; }

        
    }
}
