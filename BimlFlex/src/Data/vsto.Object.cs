/*
 * An Entity Framework entity that maps one row of vsto.Objects to auto-properties. It holds the
 * identifying names, SQL text fragments, model override settings, and inheritance and dependency
 * settings as plain names, plus the flat-file layout settings. All of these are strings; only the
 * two timestamps and the generated id are typed, so each flag and count needs parsing by whoever
 * reads it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace BimlFlex.Data
{
    [Table("vsto.Objects")]
    public class vstoObject
    {
        public string UID { get; set; }

        public string Project { get; set; }
        public string Connection { get; set; }
        public string Schema { get; set; }
        public string ObjectName { get; set; }
        public string ObjectType { get; set; }
        public string IsNotPersistent { get; set; }
        public string ExcludeFromBuild { get; set; }
        public string ExcludeFromModel { get; set; }
        public string ExcludeFromValidation { get; set; }
        /// <summary>
        /// The SQL columns from SourceCreateSql through OrderBySql are stored as raw strings.
        /// Nothing in this class checks, joins or escapes them.
        /// </summary>
        public string SourceCreateSql { get; set; }
        public string CreateSql { get; set; }
        public string OverrideSql { get; set; }
        public string FromSql { get; set; }
        public string JoinSql { get; set; }
        public string WhereSql { get; set; }
        public string ObjectAlias { get; set; }
        public string SelectBySql { get; set; }
        public string GroupBySql { get; set; }
        public string OrderBySql { get; set; }
        public string ModelOverrideName { get; set; }
        public string ModelOverrideShortName { get; set; }
        public string ModelGrouping { get; set; }
        public string ModelObjectType { get; set; }
        public string InheritFromObject { get; set; }
        public string SameAsInherited { get; set; }
        public string UseInheritedName { get; set; }
        public string DependOnObject { get; set; }
        public string IsColumnNamesInFirstDataRow { get; set; }
        public string FlatFileType { get; set; }
        /// <summary>
        /// DataRowsToSkip, CodePage and NoOfThreads are all strings. A value such as "2" must be
        /// parsed before any numeric use, and int.TryParse returns false for an empty or null value
        /// instead of throwing.
        /// </summary>
        public string DataRowsToSkip { get; set; }
        /// <summary>
        /// Keep the spelling TextQualifer. With no [Column] attribute, Entity Framework takes the
        /// column name from the property name, so renaming the property changes which column it
        /// maps to.
        /// </summary>
        public string TextQualifer { get; set; }
        public string RowDelimiter { get; set; }
        public string ColumnDelimiter { get; set; }
        public string LastColumnDelimiter { get; set; }
        public string CodePage { get; set; }
        public string IsUnicode { get; set; }
        public string FriendlyName { get; set; }
        public string Description { get; set; }
        public string Comments { get; set; }
        public string UseOwnThread { get; set; }
        public string NoOfThreads { get; set; }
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
