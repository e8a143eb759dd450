/*
 * Two entity classes, vstoBatch and vstoColumn, mapped to the tables vsto.Batches and
 * vsto.Columns. Nearly every value is held as a string, including counts, ordinals and yes/no
 * flags, so the types and attributes here check none of them, and any text or null is accepted.
 * Only the timestamps are typed, as nullable DateTime. Each class ends with the same set of
 * row-tracking columns (IsDeleted, ClonedFromUID, RowLastModified, CustomerUID, VersionName,
 * ChangeSet, ChangeDate, RowChangeType). Each class is keyed by a database-generated Int64 id
 * rather than by its UID string.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace BimlFlex.Data
{
    /// <summary>
    /// One row of vsto.Batches; the Table attribute gives the schema and table in a single dotted
    /// name.
    /// </summary>
    [Table("vsto.Batches")]
    public class vstoBatch
    {

        /// <summary>
        /// A plain string, not the key; nothing in this class makes it unique or non-null.
        /// </summary>
        public System.String UID
        {
            get; set;
        }

        public System.String Batch
        {
            get; set;
        }

        /// <summary>
        /// Held as text, so a value like "4" is not checked as a number here and a non-numeric
        /// string would still be stored.
        /// </summary>
        public System.String NoOfThreads
        {
            get; set;
        }

        public System.String UseOrchestration
        {
            get; set;
        }

        public System.String UseSsisExpress
        {
            get; set;
        }

        public System.String PrecedenceConstraint
        {
            get; set;
        }

        public System.String NoOfContainers
        {
            get; set;
        }

        public System.String Description
        {
            get; set;
        }

        /// <summary>
        /// A string flag rather than a bool, so its allowed values are not fixed by this class.
        /// </summary>
        public System.String IsDeleted
        {
            get; set;
        }

        public System.String ClonedFromUID
        {
            get; set;
        }

        /// <summary>
        /// Nullable, so a row may carry no modification time at all.
        /// </summary>
        public System.Nullable<System.DateTime> RowLastModified
        {
            get; set;
        }

        public System.String CustomerUID
        {
            get; set;
        }

        public System.String VersionName
        {
            get; set;
        }

        public System.String ChangeSet
        {
            get; set;
        }

        public System.Nullable<System.DateTime> ChangeDate
        {
            get; set;
        }

        public System.String RowChangeType
        {
            get; set;
        }

        /// <summary>
        /// Identity means the database assigns the value on insert; a value set on a new object
        /// before saving is not sent.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public System.Int64 id { get; set; }
    }
    /// <summary>
    /// One row of vsto.Columns; the owning connection and object are named by the Connection and
    /// Object strings, not by foreign keys.
    /// </summary>
    [Table("vsto.Columns")]
    public class vstoColumn
    {

        public System.String UID
        {
            get; set;
        }

        public System.String Connection
        {
            get; set;
        }

        public System.String Object
        {
            get; set;
        }

        public System.String ColumnName
        {
            get; set;
        }

        public System.String DataType
        {
            get; set;
        }

        /// <summary>
        /// Length, Precision and Scale are all strings, so empty or non-numeric sizes pass through
        /// unchecked.
        /// </summary>
        public System.String Length
        {
            get; set;
        }

        public System.String Precision
        {
            get; set;
        }

        public System.String Scale
        {
            get; set;
        }

        /// <summary>
        /// Stored as text, so sorting on it is alphabetical: "10" comes before "2".
        /// </summary>
        public System.String Ordinal
        {
            get; set;
        }

        public System.String ChangeType
        {
            get; set;
        }

        /// <summary>
        /// The Is... and ExcludeFromModel flags are strings, not bools, with no set of allowed
        /// values enforced here.
        /// </summary>
        public System.String IsPrimaryKey
        {
            get; set;
        }

        public System.String IsIntegrationKey
        {
            get; set;
        }

        public System.String IsSourceKey
        {
            get; set;
        }

        public System.String IsIdentity
        {
            get; set;
        }

        public System.String IsNullable
        {
            get; set;
        }

        public System.String IsNotPersistent
        {
            get; set;
        }

        public System.String ExcludeFromModel
        {
            get; set;
        }

        public System.String ModelOverrideName
        {
            get; set;
        }

        public System.String ModelGrouping
        {
            get; set;
        }

        public System.String ModelReference
        {
            get; set;
        }

        public System.String DataTypeMapping
        {
            get; set;
        }

        public System.String DefaultValue
        {
            get; set;
        }

        public System.String SqlSourceExpression
        {
            get; set;
        }

        public System.String SqlTargetExpression
        {
            get; set;
        }

        public System.String SsisDataflowExpression
        {
            get; set;
        }

        public System.String AdfDataflowExpression
        {
            get; set;
        }

        public System.String IsDerived
        {
            get; set;
        }

        public System.String SolveOrder
        {
            get; set;
        }

        public System.String ReferenceTable
        {
            get; set;
        }

        public System.String ReferenceColumnName
        {
            get; set;
        }

        public System.String TargetTable
        {
            get; set;
        }

        public System.String TargetColumnName
        {
            get; set;
        }

        public System.String ColumnAlias
        {
            get; set;
        }

        public System.String FriendlyName
        {
            get; set;
        }

        public System.String Description
        {
            get; set;
        }

        public System.String DisplayFolder
        {
            get; set;
        }

        public System.String Comments
        {
            get; set;
        }

        /// <summary>
        /// Same row-tracking columns as on vstoBatch, in a slightly different order.
        /// </summary>
        public System.String IsDeleted
        {
            get; set;
        }

        public System.Nullable<System.DateTime> RowLastModified
        {
            get; set;
        }

        public System.String ClonedFromUID
        {
            get; set;
        }

        public System.String CustomerUID
        {
            get; set;
        }

        public System.String VersionName
        {
            get; set;
        }

        public System.String ChangeSet
        {
            get; set;
        }

        public System.Nullable<System.DateTime> ChangeDate
        {
            get; set;
        }

        public System.String RowChangeType
        {
            get; set;
        }

        /// <summary>
        /// Database-generated key, as on vstoBatch; the controllers look rows up by this value.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public System.Int64 id { get; set; }
    }

}
