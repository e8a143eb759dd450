/*
 * Carries one data type mapping row; UID, DataTypeId and IsMaster are non-nullable, and the other
 * value-typed members may be null.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetDataTypeMappingList_Result
    {
        public System.Guid UID { get; set; }
        public string Name { get; set; }
        public short DataTypeId { get; set; }
        public Nullable<System.Guid> MappedToDataTypeUID { get; set; }
        public Nullable<short> SystemTypeId { get; set; }
        public Nullable<System.Guid> ConnectionUID { get; set; }
        public Nullable<short> Ordinal { get; set; }
        public bool IsMaster { get; set; }
        /// <summary>
        /// These are nullable shorts, narrower than the nullable ints in GetColumnList_Result, so
        /// copying a length across needs an explicit cast and values above 32767 do not fit.
        /// </summary>
        public Nullable<short> Length { get; set; }
        public Nullable<short> Precision { get; set; }
        public Nullable<short> Scale { get; set; }
    }
}
