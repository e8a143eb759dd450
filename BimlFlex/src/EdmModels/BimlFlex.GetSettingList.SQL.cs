/*
 * Settings row with display metadata in which every member is nullable, and value, type, default
 * and PermittedValueSet are strings the reader must parse.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetSettingList_Result
    {
        public Nullable<System.Guid> UID { get; set; }
        public string SettingKey { get; set; }
        public string SettingValue { get; set; }
        public string SettingDataType { get; set; }
        public string SettingDefault { get; set; }
        public string SettingDisplayGrouping { get; set; }
        public Nullable<short> SettingDisplayOrder { get; set; }
        public Nullable<short> SettingTypeId { get; set; }
        public string SettingDisplaySection { get; set; }
        public string SettingDisplayLabel { get; set; }
        public Nullable<short> SettingControlWidth { get; set; }
        /// <summary>
        /// A single string rather than a collection, so any list of allowed values inside it must
        /// be split by its reader.
        /// </summary>
        public string PermittedValueSet { get; set; }
        public Nullable<bool> IsRequired { get; set; }
        public string Description { get; set; }
        public Nullable<System.Guid> CustomerUID { get; set; }
        public Nullable<System.Guid> VersionUID { get; set; }
    }
}
