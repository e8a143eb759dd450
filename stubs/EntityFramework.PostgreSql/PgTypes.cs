// Part of the stand-in for SQL Server's Entity Framework 6 provider: which PostgreSQL type holds
// each store type of the manifest, and the Npgsql type of each EDM primitive kind.
namespace EntityFramework.PostgreSql
{
    using System;
    using System.Data.Entity.Core.Common;
    using System.Data.Entity.Core.Metadata.Edm;
    using NpgsqlTypes;

    internal static class PgTypes
    {
        /// <summary>The column type for a store type (DDL).</summary>
        public static string ForStore(TypeUsage storeType)
        {
            var name = storeType.EdmType.Name.ToLowerInvariant();
            int? max = PgProviderManifest.FacetInt(storeType, DbProviderManifest.MaxLengthFacetName);
            switch (name)
            {
                case "bit": return "boolean";
                case "tinyint": case "smallint": return "smallint";
                case "int": return "integer";
                case "bigint": return "bigint";
                case "real": return "real";
                case "float": return "double precision";
                case "money": return "numeric(19,4)";
                case "decimal": case "numeric":
                    return "numeric(" + (PgProviderManifest.FacetInt(storeType, DbProviderManifest.PrecisionFacetName) ?? 18) + ","
                           + (PgProviderManifest.FacetInt(storeType, DbProviderManifest.ScaleFacetName) ?? 0) + ")";
                case "uniqueidentifier": return "uuid";
                case "nvarchar": case "varchar": return max != null ? "varchar(" + max + ")" : "text";
                case "nchar": case "char": return max != null ? "char(" + max + ")" : "char(1)";
                case "nvarchar(max)": case "varchar(max)": case "text": case "ntext": case "xml": return "text";
                // SQL Server's datetime2 keeps seven fractional digits of a second, but
                // PostgreSQL's timestamp keeps only six, so the last digit of a stored value is
                // lost.
                case "datetime2": case "datetime": case "smalldatetime": return "timestamp";
                case "date": return "date";
                case "time": return "time";
                // SQL Server's datetimeoffset keeps the offset a value was written with;
                // PostgreSQL's timestamptz stores only the instant and reads it back in the
                // session's time zone.
                case "datetimeoffset": return "timestamptz";
                // SQL Server sets a rowversion column by itself on each insert and update;
                // PostgreSQL gives a bytea column no such value.
                default: return "bytea"; // varbinary, binary, image, rowversion, timestamp
            }
        }

        public static bool IsRowVersion(TypeUsage storeType)
        {
            var name = storeType.EdmType.Name.ToLowerInvariant();
            return name == "rowversion" || name == "timestamp";
        }

        public static PrimitiveTypeKind Kind(TypeUsage type) => ((PrimitiveType)type.EdmType).PrimitiveTypeKind;

        public static bool IsPrimitive(TypeUsage type) => type.EdmType is PrimitiveType;

        /// <summary>The type used in casts and typed nulls, from the primitive kind.</summary>
        public static string ForKind(TypeUsage type)
        {
            switch (Kind(type))
            {
                case PrimitiveTypeKind.Boolean: return "boolean";
                case PrimitiveTypeKind.Byte: case PrimitiveTypeKind.SByte: case PrimitiveTypeKind.Int16: return "smallint";
                case PrimitiveTypeKind.Int32: return "integer";
                case PrimitiveTypeKind.Int64: return "bigint";
                case PrimitiveTypeKind.Single: return "real";
                case PrimitiveTypeKind.Double: return "double precision";
                case PrimitiveTypeKind.Decimal:
                {
                    var p = PgProviderManifest.FacetInt(type, DbProviderManifest.PrecisionFacetName);
                    var s = PgProviderManifest.FacetInt(type, DbProviderManifest.ScaleFacetName);
                    return p != null ? "numeric(" + p + "," + (s ?? 0) + ")" : "numeric";
                }
                case PrimitiveTypeKind.Guid: return "uuid";
                case PrimitiveTypeKind.String: return "text";
                case PrimitiveTypeKind.DateTime: return "timestamp";
                case PrimitiveTypeKind.DateTimeOffset: return "timestamptz";
                case PrimitiveTypeKind.Time: return "time";
                case PrimitiveTypeKind.Binary: return "bytea";
                default: throw new NotSupportedException("No PostgreSQL type for " + Kind(type));
            }
        }

        public static NpgsqlDbType NpgsqlType(PrimitiveTypeKind kind)
        {
            switch (kind)
            {
                case PrimitiveTypeKind.Boolean: return NpgsqlDbType.Boolean;
                case PrimitiveTypeKind.Byte: case PrimitiveTypeKind.SByte: case PrimitiveTypeKind.Int16: return NpgsqlDbType.Smallint;
                case PrimitiveTypeKind.Int32: return NpgsqlDbType.Integer;
                case PrimitiveTypeKind.Int64: return NpgsqlDbType.Bigint;
                case PrimitiveTypeKind.Single: return NpgsqlDbType.Real;
                case PrimitiveTypeKind.Double: return NpgsqlDbType.Double;
                case PrimitiveTypeKind.Decimal: return NpgsqlDbType.Numeric;
                case PrimitiveTypeKind.Guid: return NpgsqlDbType.Uuid;
                case PrimitiveTypeKind.String: return NpgsqlDbType.Text;
                case PrimitiveTypeKind.DateTime: return NpgsqlDbType.Timestamp;
                case PrimitiveTypeKind.DateTimeOffset: return NpgsqlDbType.TimestampTz;
                case PrimitiveTypeKind.Time: return NpgsqlDbType.Time;
                case PrimitiveTypeKind.Binary: return NpgsqlDbType.Bytea;
                default: throw new NotSupportedException("No Npgsql type for " + kind);
            }
        }

        /// <summary>Values Npgsql would not write for the column's type (byte into smallint).</summary>
        public static object ToStore(object value)
        {
            if (value is byte b) return (short)b;
            if (value is sbyte sb) return (short)sb;
            return value;
        }
    }
}
