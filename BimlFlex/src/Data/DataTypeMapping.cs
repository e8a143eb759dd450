/*
 * Maps one row of app.DataTypeMappings: a data type with its length, precision, scale, default and
 * conversion expressions. It is scoped to a customer and version and optionally to a connection. A
 * mapping can point at another mapping through MappedToDataTypeUID, and the inverse collection
 * lists every mapping that points at this one. The constructor prepares both collections so
 * neither is null on a new instance.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace BimlFlex.Data
{
    // app.DataTypeMappings
    [System.ComponentModel.DataAnnotations.Schema.TableAttribute("app.DataTypeMappings")]
    public class DataTypeMapping : ISoftDelete, ISpecialFilter
    {
        public DataTypeMapping()
        {
            Columns = new HashSet<Column>();
            MappedToDataTypes = new HashSet<DataTypeMapping>();
        }

        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public System.Guid UID { get; set; } // UID (Primary key)
        /// <summary>
        /// Required rejects null and blank names, and the name is limited to 50 characters.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string Name { get; set; } // Name (length: 50)
        public System.Guid CustomerUID { get; set; } // CustomerUID
        public System.Guid VersionUID { get; set; } // VersionUID
        public System.Guid? MappedToDataTypeUID { get; set; } // MappedToDataTypeUID
        /// <summary>
        /// ConnectionUID has no navigation property here, so this class declares no relationship
        /// for it.
        /// </summary>
        public System.Guid? ConnectionUID { get; set; } // ConnectionUID
        /// <summary>
        /// DataTypeId is non-nullable, so every mapping requires a DataType, while Length,
        /// Precision and Scale are optional.
        /// </summary>
        public short DataTypeId { get; set; } // DataTypeId
        public short? Length { get; set; } // Length
        public short? Precision { get; set; } // Precision
        public short? Scale { get; set; } // Scale
        public short? Ordinal { get; set; } // Ordinal
        [StringLength(200)]
        public string DefaultValue { get; set; } // DefaultValue (length: 200)
        public short? SystemTypeId { get; set; } // SystemTypeId
        [StringLength(2000)]
        public string SqlSourceExpression { get; set; } // SqlSourceExpression (length: 2000)
        [StringLength(2000)]
        public string SqlTargetExpression { get; set; } // SqlTargetExpression (length: 2000)
        [StringLength(2000)]
        public string SqlTargetToString { get; set; } // SqlTargetToString (length: 2000)
        [StringLength(2000)]
        public string SqlTargetToDataType { get; set; } // SqlTargetToDataType (length: 2000)
        [StringLength(2000)]
        public string SsisDataflowExpression { get; set; } // SsisDataflowExpression (length: 2000)
        [StringLength(2000)]
        public string AdfDataflowExpression { get; set; } // AdfDataflowExpression (length: 2000)
        [StringLength(128)]
        public string ColumnAlias { get; set; } // ColumnAlias (length: 128)
        [StringLength(2000)]
        public string Description { get; set; } // Description (length: 2000)
        public bool? ConvertSourceType { get; set; } // ConvertSourceType
        public bool? IsMaster { get; set; } // IsMaster
        public bool? IsDeleted { get; set; } // IsDeleted
        /// <summary>
        /// RowLastDeployed is a separate nullable timestamp beside RowLastModified, and nothing in
        /// this class sets either one.
        /// </summary>
        [Column(TypeName = "datetime2")]
        public DateTime? RowLastDeployed { get; set; } // RowLastDeployed
        [Column(TypeName = "datetime2")]
        public DateTime? RowLastModified { get; set; } // RowLastModified
        [DatabaseGenerated(DatabaseGeneratedOption.Computed), Column(TypeName = "timestamp"), MaxLength(8)]
        public byte[] RowVersion { get; set; } // RowVersion (Auto-generated)

        // Reverse navigation

        // Foreign keys

        [System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute("CustomerUID")]
        public virtual BimlFlex.Data.Customer Customer { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute("MappedToDataTypeUID")]
        public virtual BimlFlex.Data.DataTypeMapping MappedToDataType { get; set; } // FK_DataTypeMappings_MappedToDataType

        [System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute("VersionUID")]
        public virtual BimlFlex.Data.Version Version { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute("DataTypeId")]
        public virtual BimlFlex.Data.DataType DataType { get; set; } // FK_DataTypeMappings_DataType

        /// <summary>
        /// SystemType has no ForeignKeyAttribute, so its pairing with SystemTypeId depends on the
        /// mapper's conventions or separate configuration.
        /// </summary>
        public virtual BimlFlex.Data.SystemType SystemType { get; set; } // FK_DataTypeMappings_SystemType

        /// <summary>
        /// No InverseProperty is declared, so the way this collection joins to Column is decided by
        /// the mapper's conventions or configuration and not by an attribute here.
        /// </summary>
        public virtual ICollection<BimlFlex.Data.Column> Columns { get; set; } // Many to many collection to Columns via DataTypeMappingUID

        /// <summary>
        /// This is the inverse of MappedToDataType: it holds the mappings whose MappedToDataTypeUID
        /// equals this mapping's UID.
        /// </summary>
        [InverseProperty("MappedToDataType")]
        public virtual ICollection<BimlFlex.Data.DataTypeMapping> MappedToDataTypes { get; set; } // DataTypeMappings.FK_DataTypeMappings_MappedToDataType_BackReference
       
    }
}
