/*
 * Maps one row of app.DataLineageColumns, which records a column-level link from a source column
 * of a source object to a target column of a target object, together with the expressions used
 * along that path. All four source and target keys are nullable, so a row can hold one end or only
 * part of it. The two pairs of same-typed navigations are kept apart by their
 * ForeignKeyAttributes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BimlFlex.Data
{
    // app.DataLineageColumns
    [System.ComponentModel.DataAnnotations.Schema.TableAttribute("app.DataLineageColumns")]
    public class DataLineageColumn : ISoftDelete, ISpecialFilter
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public System.Guid UID { get; set; } // UID (Primary key)
        public System.Guid CustomerUID { get; set; } // CustomerUID
        public System.Guid VersionUID { get; set; } // VersionUID
        public System.Guid? SourceObjectUID { get; set; } // SourceObjectUID
        public System.Guid? SourceColumnUID { get; set; } // SourceColumnUID
        public System.Guid? TargetObjectUID { get; set; } // TargetObjectUID
        public System.Guid? TargetColumnUID { get; set; } // TargetColumnUID
        /// <summary>
        /// Each expression field is free text of up to 2000 characters; this class does not relate
        /// that text to the column pair.
        /// </summary>
        [StringLength(2000)]
        public string SqlSourceExpression { get; set; } // SqlSourceExpression (length: 2000)
        [StringLength(2000)]
        public string SqlTargetExpression { get; set; } // SqlTargetExpression (length: 2000)
        [StringLength(2000)]
        public string SsisDataflowExpression { get; set; } // SsisDataflowExpression (length: 2000)
        [StringLength(2000)]
        public string AdfDataflowExpression { get; set; } // AdfDataflowExpression (length: 2000)
        [StringLength(4000)]
        public string Comments { get; set; } // Comments (length: 4000)
        public bool? IsDeleted { get; set; } // IsDeleted
        [Column(TypeName = "datetime2")]
        public DateTime? RowLastModified { get; set; } // RowLastModified
        [DatabaseGenerated(DatabaseGeneratedOption.Computed), Column(TypeName = "timestamp"), MaxLength(8)]
        public byte[] RowVersion { get; set; } // RowVersion (Auto-generated)

        // Foreign keys

        [System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute("SourceColumnUID")]
        public virtual BimlFlex.Data.Column SourceColumn { get; set; } // FK_DataLineageColumns_SourceColumn

        [System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute("TargetColumnUID")]
        public virtual BimlFlex.Data.Column TargetColumn { get; set; } // FK_DataLineageColumns_TargetColumn

        /// <summary>
        /// Customer and Version carry no ForeignKeyAttribute, so pairing them with CustomerUID and
        /// VersionUID is left to the mapper's naming conventions or separate configuration.
        /// </summary>
        public virtual BimlFlex.Data.Customer Customer { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute("SourceObjectUID")]
        public virtual BimlFlex.Data.BimlFlexObject SourceObject { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute("TargetObjectUID")]
        public virtual BimlFlex.Data.BimlFlexObject TargetObject { get; set; }

        public virtual BimlFlex.Data.Version Version { get; set; }
        
    }
}
