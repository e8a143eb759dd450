/*
 * Maps one row of app.Parameters: a named parameter with its operator, default, data type, SQL and
 * override text, scoped to a required customer and version. It can also hang off a connection, an
 * object or a column through nullable keys. The object link is the reverse side of
 * BimlFlexObject.Parameters. Each navigation is bound to its key by a ForeignKeyAttribute, and the
 * class holds no logic.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BimlFlex.Data
{
    // app.Parameters
    [System.ComponentModel.DataAnnotations.Schema.TableAttribute("app.Parameters")]
    public class Parameter : ISoftDelete, ISpecialFilter
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public System.Guid UID { get; set; } // UID (Primary key)

        // Foreign keys

        [System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute("ColumnUID")]
        public virtual BimlFlex.Data.Column Column { get; set; } // FK_Parameters_Columns
        /// <summary>
        /// A blank line between an attribute and the property below does not detach it, so this
        /// attribute and the next two still apply to Connection, Customer and Object.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute("ConnectionUID")]

        public virtual BimlFlex.Data.Connection Connection { get; set; } // FK_Parameters_Connections
        [System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute("CustomerUID")]

        public virtual BimlFlex.Data.Customer Customer { get; set; } // FK_Parameters_Customers
        [System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute("ObjectUID")]

        public virtual BimlFlex.Data.BimlFlexObject Object { get; set; } // FK_Parameters_Objects

        [System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute("VersionUID")]
        public virtual BimlFlex.Data.Version Version { get; set; } // FK_Parameters_Versions
        
        /// <summary>
        /// CustomerUID and VersionUID are non-nullable, so every parameter requires both.
        /// ConnectionUID, ObjectUID and ColumnUID may each be null, and nothing in this class
        /// requires any of them to be set.
        /// </summary>
        public System.Guid CustomerUID { get; set; } // CustomerUID 
        public System.Guid VersionUID { get; set; } // VersionUID 
        public System.Guid? ConnectionUID { get; set; } // ConnectionUID
        public System.Guid? ObjectUID { get; set; } // ObjectUID
        public System.Guid? ColumnUID { get; set; } // ColumnUID
        
        /// <summary>
        /// Required rejects null and blank names. The other parameter text fields are optional,
        /// each with the length cap shown.
        /// </summary>
        [Required]
        [StringLength(100)]
        public string ParameterName { get; set; } // ParameterName (length: 100)
        [StringLength(100)]
        public string ParameterOperator { get; set; } // ParameterOperator (length: 100)
        [StringLength(100)]
        public string ParameterDefault { get; set; } // ParameterDefault (length: 100)
        [StringLength(200)]
        public string ParameterDataType { get; set; } // ParameterDataType (length: 200)
        [StringLength(200)]
        public string ParameterSql { get; set; } // ParameterSql (length: 200)
        [StringLength(100)]
        public string ParameterToName { get; set; } // ParameterToName (length: 100)
        [StringLength(100)]
        public string ParameterToOperator { get; set; } // ParameterToOperator (length: 100)
        public bool? ExecuteSqlOnSource { get; set; } // ExecuteSqlOnSource
        [StringLength(200)]
        public string ParameterColumnExpression { get; set; } // ParameterColumnExpression (length: 200)
        [StringLength(2000)]
        public string ParameterSqlExpression { get; set; } // ParameterSqlExpression (length: 2000)
        [StringLength(500)]
        public string ParameterOverride { get; set; } // ParameterOverride (length: 500)
        public short? ParameterOrdinal { get; set; } // ParameterOrdinal
        [StringLength(2000)]
        public string Description { get; set; } // Description (length: 2000)
        public bool? IsProjectParameter { get; set; } // IsProjectParameter

        public bool? IsNotPersisted { get; set; } // IsNotPersisted
        public bool? IsDeleted { get; set; } // IsDeleted
        [Column(TypeName = "datetime2")]
        public DateTime? RowLastModified { get; set; } // RowLastModified
        /// <summary>
        /// These three attributes still apply together to RowVersion despite the line breaks. The
        /// database computes the eight-byte timestamp, so code does not write it.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
                [Column(TypeName = "timestamp")]
        [MaxLength(8)]

        public byte[] RowVersion { get; set; } // RowVersion (Auto-generated)
        
    }
}
