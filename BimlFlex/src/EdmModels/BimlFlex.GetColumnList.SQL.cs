/*
 * Carries one column row as settable properties with no behaviour. UID and VersionUID are
 * non-nullable Guids, while CustomerUID, ObjectUID and the other Guid links may be null. The flags
 * are split: IsPrimaryKey, IsIntegrationKey, IsIdentity, IsNullable and IsDerived are plain bools
 * that default to false. IsSourceKey, IsNotPersistent, ExcludeFromModel and IsDeleted are nullable
 * and need a null-aware test such as IsDeleted == true.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetColumnList_Result
    {
        public System.Guid UID { get; set; }
        public string Name { get; set; }
        public Nullable<System.Guid> CustomerUID { get; set; }
        public System.Guid VersionUID { get; set; }
        public Nullable<System.Guid> ObjectUID { get; set; }
        public Nullable<System.Guid> ReferenceColumnUID { get; set; }
        public Nullable<System.Guid> TargetColumnUID { get; set; }
        public string ColumnAlias { get; set; }
        public string FriendlyName { get; set; }
        public string ShortName { get; set; }
        /// <summary>
        /// A plain short rather than a nullable one, so an unset value reads as 0 instead of null.
        /// </summary>
        public short DataTypeId { get; set; }
        /// <summary>
        /// Length, Precision and Scale are nullable ints, so null means the row supplied no value,
        /// which is distinct from 0.
        /// </summary>
        public Nullable<int> Length { get; set; }
        public Nullable<int> Precision { get; set; }
        public Nullable<int> Scale { get; set; }
        public int Ordinal { get; set; }
        public short ChangeTypeId { get; set; }
        public bool IsPrimaryKey { get; set; }
        public bool IsIntegrationKey { get; set; }
        public Nullable<bool> IsSourceKey { get; set; }
        public bool IsIdentity { get; set; }
        public bool IsNullable { get; set; }
        public Nullable<bool> IsNotPersistent { get; set; }
        public Nullable<bool> ExcludeFromModel { get; set; }
        public Nullable<System.Guid> BusinessAttributeUID { get; set; }
        public string ModelOverrideName { get; set; }
        public string ModelOverrideShortName { get; set; }
        public string ModelGrouping { get; set; }
        public string ModelReference { get; set; }
        public Nullable<System.Guid> DataTypeMappingUID { get; set; }
        /// <summary>
        /// The four expression strings are independent free text, and any of them may be null while
        /// the others are set.
        /// </summary>
        public string SqlSourceExpression { get; set; }
        public string SqlTargetExpression { get; set; }
        public string SsisDataflowExpression { get; set; }
        public string AdfDataflowExpression { get; set; }
        public bool IsDerived { get; set; }
        public string SsisDataType { get; set; }
        public Nullable<short> SolveOrder { get; set; }
        public string DefaultValue { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
    }
}
