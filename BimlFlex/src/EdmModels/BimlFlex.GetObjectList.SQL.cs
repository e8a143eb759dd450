/*
 * Carries one object row as settable properties with no logic. UID, VersionUID, ConnectionUID,
 * ProjectUID and ObjectTypeId are non-nullable, so each always holds a value. Every other Guid
 * link, count and flag is nullable. The SQL fragments, names and flat-file settings are plain
 * strings that may be null.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetObjectList_Result
    {
        public System.Guid UID { get; set; }
        public string Name { get; set; }
        public string Schema { get; set; }
        public Nullable<System.Guid> CustomerUID { get; set; }
        public System.Guid VersionUID { get; set; }
        public System.Guid ConnectionUID { get; set; }
        public System.Guid ProjectUID { get; set; }
        /// <summary>
        /// A short type code that reads as 0 when unset because it cannot be null, unlike
        /// ModelObjectTypeId further down.
        /// </summary>
        public short ObjectTypeId { get; set; }
        public Nullable<short> CompressionTypeId { get; set; }
        public Nullable<short> PartitionSchemeId { get; set; }
        public Nullable<bool> IsNotPersistent { get; set; }
        public Nullable<bool> ExcludeFromBuild { get; set; }
        public Nullable<bool> ExcludeFromModel { get; set; }
        public Nullable<bool> ExcludeFromValidation { get; set; }
        public string CodePage { get; set; }
        /// <summary>
        /// Nine SQL text strings run from here to OrderBySql, with ObjectAlias among them, and each
        /// may be null independently.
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
        public Nullable<System.Guid> BusinessEntityUID { get; set; }
        public string ModelOverrideName { get; set; }
        public string ModelOverrideShortName { get; set; }
        public string ModelGrouping { get; set; }
        public Nullable<short> ModelObjectTypeId { get; set; }
        /// <summary>
        /// InheritFromObjectUID and DependOnObjectUID are nullable Guid links, and SameAsInherited
        /// and UseInheritedName are nullable too, so a null flag must be told apart from false.
        /// </summary>
        public Nullable<System.Guid> InheritFromObjectUID { get; set; }
        public Nullable<bool> SameAsInherited { get; set; }
        public Nullable<bool> UseInheritedName { get; set; }
        public Nullable<System.Guid> DependOnObjectUID { get; set; }
        public string FriendlyName { get; set; }
        public string ShortName { get; set; }
        /// <summary>
        /// Flat-file settings follow: the delimiters and qualifier are strings, DataRowsToSkip is a
        /// nullable short, and this flag is a nullable bool.
        /// </summary>
        public Nullable<bool> IsColumnNamesInFirstDataRow { get; set; }
        public string FlatFileType { get; set; }
        public Nullable<short> DataRowsToSkip { get; set; }
        public string TextQualifer { get; set; }
        public string RowDelimiter { get; set; }
        public string ColumnDelimiter { get; set; }
        public string LastColumnDelimiter { get; set; }
        public Nullable<bool> IsUnicode { get; set; }
        /// <summary>
        /// A nullable short, so a thread count above 32767 cannot be stored.
        /// </summary>
        public Nullable<short> NoOfThreads { get; set; }
        public Nullable<bool> UseOwnThread { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
    }
}
