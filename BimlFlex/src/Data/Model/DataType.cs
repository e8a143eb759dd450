/*
 * Lists data types, where Single shares the numeric value of Float rather than having its own.
 */
namespace BimlFlex.Data.Model
{
    public enum DataType
    {
        Binary,
        Boolean,
        Byte,
        DateTime,
        DateTimeOffset,
        Decimal,
        Double,
        Float,
        Single = Float,
        Guid,
        Int16,
        Int32,
        Int64,
        SByte,
        String,
        Time
    }
}
