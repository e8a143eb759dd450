/*
 * Settings row held almost entirely as strings, so the reader must convert value, type and
 * default; only SettingDisplayOrder is numeric, and it may be null.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetModelSettings_Result
    {
        public string SettingKey { get; set; }
        public string SettingValue { get; set; }
        public string SettingDataType { get; set; }
        public string SettingDefault { get; set; }
        public string SettingDisplayGrouping { get; set; }
        public Nullable<short> SettingDisplayOrder { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
    }
}
