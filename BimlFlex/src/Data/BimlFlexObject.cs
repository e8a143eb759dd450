/*
 * Maps one row of the app.Objects table, using data-annotation attributes that an
 * object-relational mapper reads to build columns, keys and relationships. Each object belongs to
 * a customer, version, project, connection and object type through required keys. It can also
 * point at other objects to depend on, to inherit from, or to record where it was cloned from. The
 * constructor fills every child collection, and the rest are plain column values whose length
 * limits come from StringLength; the class holds no logic of its own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BimlFlex.Data
{
    // app.Objects
    [System.ComponentModel.DataAnnotations.Schema.TableAttribute("app.Objects")]
    public class BimlFlexObject : ISoftDelete, ISpecialFilter
    {
        /// <summary>
        /// Every navigation collection starts as an empty HashSet, so code can add children to a
        /// new, unsaved object or enumerate it without a null check. A loader can still replace
        /// these collections through the public setters.
        /// </summary>
        public BimlFlexObject()
        {
            Columns = new HashSet<Column>();
            CustomAttributes = new HashSet<CustomAttribute>();
            DependOnObjects = new HashSet<BimlFlexObject>();
            InheritFromObjects = new HashSet<BimlFlexObject>();
            Parameters = new HashSet<Parameter>();
            TestCases = new HashSet<TestCase>();
        }

        // Reverse navigation

        [InverseProperty("Object")]
        public virtual ICollection<BimlFlex.Data.Column> Columns { get; set; } // Columns.FK_Columns_Object

        [InverseProperty("Object")]
        public virtual ICollection<BimlFlex.Data.CustomAttribute> CustomAttributes { get; set; } // CustomAttributes.FK_CustomAttributes_Object

        /// <summary>
        /// Holds the objects whose DependOnObject points back at this one. InverseProperty pairs
        /// the two, so the self-reference is read as one relationship and not two unrelated ones.
        /// </summary>
        [InverseProperty("DependOnObject")]
        public virtual ICollection<BimlFlex.Data.BimlFlexObject> DependOnObjects { get; set; } // Objects.FK_Objects_DependOn_BackReference

        /// <summary>
        /// Follows the same pattern for inheritance: every object whose InheritFromObject is this
        /// one appears here, so one parent can have many inheriting objects while each child names
        /// at most one parent.
        /// </summary>
        [InverseProperty("InheritFromObject")]
        public virtual ICollection<BimlFlex.Data.BimlFlexObject> InheritFromObjects { get; set; } // Objects.FK_Objects_InheritFrom_BackReference

        [InverseProperty("Object")]
        public virtual ICollection<BimlFlex.Data.Parameter> Parameters { get; set; } // Parameters.FK_Parameters_Objects

        [InverseProperty("Object")]
        public virtual ICollection<BimlFlex.Data.TestCase> TestCases { get; set; } // TestCases.FK_TestCases_Objects

        // Foreign keys

        [System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute("DependOnObjectUID")]
        public virtual BimlFlex.Data.BimlFlexObject DependOnObject { get; set; } // FK_Objects_DependOn
        /// <summary>
        /// The attribute applies to InheritFromObject below despite the blank line, because an
        /// attribute attaches to the next declaration. Binding it to the nullable
        /// InheritFromObjectUID makes inheritance optional.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute("InheritFromObjectUID")]

        public virtual BimlFlex.Data.BimlFlexObject InheritFromObject { get; set; } // FK_Objects_InheritFrom

        /// <summary>
        /// ModelObjectType and ObjectType both point at ObjectType, so each needs its own
        /// ForeignKeyAttribute to keep the two relationships apart. ModelObjectTypeId is nullable,
        /// so this link may be absent, while ObjectTypeId is required.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute("ModelObjectTypeId")]
        public virtual BimlFlex.Data.ObjectType ModelObjectType { get; set; } // FK_Objects_ModelObjectType

        /// <summary>
        /// This self-reference has no matching collection on this class, so a source object has no
        /// navigable list of its clones here.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute("ClonedFromUID")]
        public virtual BimlFlex.Data.BimlFlexObject ClonedFrom { get; set; } // FK_Objects_ClonedFrom

        /// <summary>
        /// Marking a Guid key as Identity says the database produces the value on insert, so new
        /// instances are saved without assigning UID and read it back afterwards.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public System.Guid UID { get; set; } // UID (Primary key)

        /// <summary>
        /// During validation, Required rejects null, empty and whitespace-only names, and
        /// StringLength caps the name at 128 characters.
        /// </summary>
        [Required]
        [StringLength(128)]
        public string Name { get; set; } // Name (length: 128)

        // Foreign keys

        [System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute("CustomerUID")]
        public virtual BimlFlex.Data.Customer Customer { get; set; } // FK_Objects_Customers

        [System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute("VersionUID")]
        public virtual BimlFlex.Data.Version Version { get; set; } // FK_Objects_Versions

        [System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute("ConnectionUID")]
        public virtual BimlFlex.Data.Connection Connection { get; set; } // FK_Objects_Connections

        [System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute("ProjectUID")]
        public virtual BimlFlex.Data.Project Project { get; set; } // FK_Objects_Projects

        [System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute("ObjectTypeId")]
        public virtual BimlFlex.Data.ObjectType ObjectType { get; set; } // FK_Objects_ObjectType

        [System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute("CompressionTypeId")]
        public virtual BimlFlex.Data.CompressionType CompressionType { get; set; } // FK_Objects_CompressionType

        [System.ComponentModel.DataAnnotations.Schema.ForeignKeyAttribute("PartitionSchemeId")]
        public virtual BimlFlex.Data.PartitionScheme PartitionScheme { get; set; } // FK_Objects_PartitionSchemes
        
        [StringLength(128)]
        public string Schema { get; set; } // Schema (length: 128)
        public bool? IsNotPersistent { get; set; } // IsNotPersistent
        public bool? ExcludeFromBuild { get; set; } // ExcludeFromBuild
        public bool? ExcludeFromModel { get; set; } // ExcludeFromModel
        public bool? ExcludeFromValidation { get; set; } // ExcludeFromValidation
        [StringLength(20)]
        public string CodePage { get; set; } // CodePage (length: 20)
        /// <summary>
        /// SourceCreateSql, CreateSql, OverrideSql, SelectBySql and OrderBySql declare no length
        /// limit, while FromSql, JoinSql, WhereSql and GroupBySql are capped at 1000 characters
        /// each. All of them are stored as text only and never parsed here.
        /// </summary>
        public string SourceCreateSql { get; set; } // SourceCreateSql
        public string CreateSql { get; set; } // CreateSql
        public string OverrideSql { get; set; } // OverrideSql
        [StringLength(1000)]
        public string FromSql { get; set; } // FromSql (length: 1000)
        [StringLength(1000)]
        public string JoinSql { get; set; } // JoinSql (length: 1000)
        [StringLength(1000)]
        public string WhereSql { get; set; } // WhereSql (length: 1000)
        [StringLength(1000)]
        public string GroupBySql { get; set; } // GroupBySql (length: 1000)

        [StringLength(10)]
        public string ObjectAlias { get; set; } // ObjectAlias (length: 10)
        public string SelectBySql { get; set; } // SelectBySql
        public string OrderBySql { get; set; } // OrderBySql

        /// <summary>
        /// BusinessEntityUID has no navigation property or ForeignKeyAttribute, so this class
        /// declares no relationship for it.
        /// </summary>
        public System.Guid? BusinessEntityUID { get; set; } // BusinessEntityUID
        [StringLength(128)]
        public string ModelOverrideName { get; set; } // ModelOverrideName (length: 128)
        [StringLength(50)]
        public string ModelOverrideShortName { get; set; } // ModelOverrideShortName (length: 50)
        [StringLength(128)]
        public string ModelGrouping { get; set; } // ModelGrouping (length: 128)
        public bool? SameAsInherited { get; set; } // SameAsInherited

        public bool? UseInheritedName { get; set; } // UseInheritedName

        [StringLength(200)]
        public string FriendlyName { get; set; } // FriendlyName (length: 200)
        [StringLength(30)]
        public string ShortName { get; set; } // ShortName (length: 30)
        [StringLength(2000)]
        public string Description { get; set; } // Description (length: 2000)
        [StringLength(2000)]
        public string Comments { get; set; } // Comments (length: 2000)


         /// <summary>
         /// Every setting from here through UseOwnThread is nullable, so any of them can be left
         /// unset. The qualifier and delimiter strings are limited to 20 characters.
         /// </summary>
         public bool? IsColumnNamesInFirstDataRow { get; set; } // IsColumnNamesInFirstDataRow
        [StringLength(20)]
        public string FlatFileType { get; set; } // FlatFileType (length: 20)
        public short? DataRowsToSkip { get; set; } // DataRowsToSkip
        [StringLength(20)]
        public string TextQualifer { get; set; } // TextQualifer (length: 20)
        [StringLength(20)]
        public string RowDelimiter { get; set; } // RowDelimiter (length: 20)
        [StringLength(20)]
        public string ColumnDelimiter { get; set; } // ColumnDelimiter (length: 20)
        [StringLength(20)]
        public string LastColumnDelimiter { get; set; } // LastColumnDelimiter (length: 20)
        public bool? IsUnicode { get; set; } // IsUnicode
        public short? NoOfThreads { get; set; } // NoOfThreads
        public bool? UseOwnThread { get; set; } // UseOwnThread
        public bool? IsDeleted { get; set; } // IsDeleted
        [Column(TypeName = "datetime2")]
        public DateTime? RowLastModified { get; set; } // RowLastModified
        /// <summary>
        /// Computed tells the mapper that the database writes this eight-byte timestamp, so code
        /// does not send it on insert or update and reads it back after saving.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed), Column(TypeName = "timestamp"), MaxLength(8)]
        public byte[] RowVersion { get; set; } // RowVersion (Auto-generated)
        /// <summary>
        /// These non-nullable keys make the customer, version, project, connection and object type
        /// relationships required, so every saved object carries a value for each.
        /// </summary>
        public System.Guid CustomerUID { get; set; } // CustomerUID Customer FK
        public System.Guid VersionUID { get; set; } // VersionUID Version FK
        public System.Guid ProjectUID { get; set; } // ProjectUID Project FK
        public short ObjectTypeId { get; set; } //Object Type FK
        public short? CompressionTypeId { get; set; } //Compression Type FK
        public short? PartitionSchemeId { get; set; } //PartitionScheme FK
        public System.Guid ConnectionUID { get; set; } // ConnectionUID Connection FK

        public System.Guid? DependOnObjectUID { get; set; } // DependOnObjectUID
        public System.Guid? InheritFromObjectUID { get; set; } // InheritFromObjectUID 
        public short? ModelObjectTypeId { get; set; } // ModelObjectTypeId
        public System.Guid? ClonedFromUID { get; set; } // ClonedFromUID 
    }
}
