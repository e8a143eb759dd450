// Part of the stand-in for SQL Server's Entity Framework 6 provider: the provider manifest. Store
// types keep SQL Server's names so that a model written for SQL Server ("datetime2", "timestamp",
// "nvarchar(max)") maps unchanged; PgTypes turns each into the PostgreSQL type that holds it.
namespace EntityFramework.PostgreSql
{
    using System;
    using System.Data.Entity.Core;
    using System.Data.Entity.Core.Common;
    using System.Data.Entity.Core.Metadata.Edm;
    using System.Xml;

    /// <summary>
    /// Reads the store types from an embedded XML resource and maps between EDM and store types by
    /// SQL Server's type names. String and binary lengths over 4000 (nvarchar) or 8000 (varchar,
    /// varbinary), or no length at all, map to the "(max)" form.
    /// </summary>
    public sealed class PgProviderManifest : DbXmlEnabledProviderManifest
    {
        public const string Token = "PostgreSql15";

        public PgProviderManifest() : base(OpenManifest()) { }

        static XmlReader OpenManifest()
        {
            var stream = typeof(PgProviderManifest).Assembly.GetManifestResourceStream("EntityFramework.PostgreSql.ProviderManifest.xml");
            return XmlReader.Create(stream);
        }

        /// <summary>
        /// Always null, whereas SQL Server's manifest returns the schema definition and mapping XML
        /// for the requested information type.
        /// </summary>
        protected override XmlReader GetDbInformation(string informationType) => null;

        public override bool SupportsEscapingLikeArgument(out char escapeCharacter)
        {
            // The LIKE escape character is a backslash here; SQL Server's manifest uses '~'.
            escapeCharacter = '\\';
            return true;
        }

        public override string EscapeLikeArgument(string argument) =>
            argument.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_");

        public override bool SupportsInExpression() => true;

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var name = storeType.EdmType.Name.ToLowerInvariant();
            if (!StoreTypeNameToEdmPrimitiveType.TryGetValue(name, out var edm))
                throw new ArgumentException("Unknown store type '" + name + "'.");
            switch (edm.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.String:
                {
                    bool unicode = !(name == "varchar" || name == "varchar(max)" || name == "char" || name == "text");
                    bool isFixed = name == "char" || name == "nchar";
                    int? max = FacetInt(storeType, MaxLengthFacetName);
                    if (name.EndsWith("(max)") || name == "text" || name == "ntext" || name == "xml" || max == null)
                        return TypeUsage.CreateStringTypeUsage(edm, unicode, isFixed);
                    return TypeUsage.CreateStringTypeUsage(edm, unicode, isFixed, max.Value);
                }
                case PrimitiveTypeKind.Binary:
                {
                    if (name == "rowversion" || name == "timestamp")
                        return TypeUsage.CreateBinaryTypeUsage(edm, true, 8);
                    bool isFixed = name == "binary";
                    int? max = FacetInt(storeType, MaxLengthFacetName);
                    if (name.EndsWith("(max)") || name == "image" || max == null)
                        return TypeUsage.CreateBinaryTypeUsage(edm, isFixed);
                    return TypeUsage.CreateBinaryTypeUsage(edm, isFixed, max.Value);
                }
                case PrimitiveTypeKind.Decimal:
                {
                    var p = FacetInt(storeType, PrecisionFacetName);
                    var s = FacetInt(storeType, ScaleFacetName);
                    if (p != null && s != null) return TypeUsage.CreateDecimalTypeUsage(edm, (byte)p.Value, (byte)s.Value);
                    return TypeUsage.CreateDecimalTypeUsage(edm);
                }
                case PrimitiveTypeKind.DateTime:
                    return TypeUsage.CreateDateTimeTypeUsage(edm, (byte?)FacetInt(storeType, PrecisionFacetName));
                case PrimitiveTypeKind.Time:
                    return TypeUsage.CreateTimeTypeUsage(edm, (byte?)FacetInt(storeType, PrecisionFacetName));
                case PrimitiveTypeKind.DateTimeOffset:
                    return TypeUsage.CreateDateTimeOffsetTypeUsage(edm, (byte?)FacetInt(storeType, PrecisionFacetName));
                default:
                    return TypeUsage.CreateDefaultTypeUsage(edm);
            }
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            if (!(edmType.EdmType is PrimitiveType primitive))
                throw new ArgumentException("Only primitive types are mapped: " + edmType);
            PrimitiveType Store(string n) => StoreTypeNameToStorePrimitiveType[n];
            switch (primitive.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Boolean: return TypeUsage.CreateDefaultTypeUsage(Store("bit"));
                case PrimitiveTypeKind.Byte: return TypeUsage.CreateDefaultTypeUsage(Store("tinyint"));
                // SByte is stored as smallint here, whereas SQL Server's manifest has no store
                // type for SByte and throws.
                case PrimitiveTypeKind.SByte: return TypeUsage.CreateDefaultTypeUsage(Store("smallint"));
                case PrimitiveTypeKind.Int16: return TypeUsage.CreateDefaultTypeUsage(Store("smallint"));
                case PrimitiveTypeKind.Int32: return TypeUsage.CreateDefaultTypeUsage(Store("int"));
                case PrimitiveTypeKind.Int64: return TypeUsage.CreateDefaultTypeUsage(Store("bigint"));
                case PrimitiveTypeKind.Single: return TypeUsage.CreateDefaultTypeUsage(Store("real"));
                case PrimitiveTypeKind.Double: return TypeUsage.CreateDefaultTypeUsage(Store("float"));
                case PrimitiveTypeKind.Guid: return TypeUsage.CreateDefaultTypeUsage(Store("uniqueidentifier"));
                case PrimitiveTypeKind.Decimal:
                {
                    var p = FacetInt(edmType, PrecisionFacetName) ?? 18;
                    var s = FacetInt(edmType, ScaleFacetName) ?? 2;
                    return TypeUsage.CreateDecimalTypeUsage(Store("decimal"), (byte)p, (byte)s);
                }
                case PrimitiveTypeKind.DateTime:
                    return TypeUsage.CreateDateTimeTypeUsage(Store("datetime2"), (byte?)FacetInt(edmType, PrecisionFacetName));
                case PrimitiveTypeKind.Time:
                    return TypeUsage.CreateTimeTypeUsage(Store("time"), (byte?)FacetInt(edmType, PrecisionFacetName));
                case PrimitiveTypeKind.DateTimeOffset:
                    return TypeUsage.CreateDateTimeOffsetTypeUsage(Store("datetimeoffset"), (byte?)FacetInt(edmType, PrecisionFacetName));
                case PrimitiveTypeKind.String:
                {
                    bool unicode = FacetBool(edmType, UnicodeFacetName) ?? true;
                    bool isFixed = FacetBool(edmType, FixedLengthFacetName) ?? false;
                    int? max = FacetInt(edmType, MaxLengthFacetName);
                    int limit = unicode ? 4000 : 8000;
                    if (max == null || max > limit)
                        return TypeUsage.CreateStringTypeUsage(Store(unicode ? "nvarchar(max)" : "varchar(max)"), unicode, false);
                    var n = isFixed ? (unicode ? "nchar" : "char") : (unicode ? "nvarchar" : "varchar");
                    return TypeUsage.CreateStringTypeUsage(Store(n), unicode, isFixed, max.Value);
                }
                case PrimitiveTypeKind.Binary:
                {
                    bool isFixed = FacetBool(edmType, FixedLengthFacetName) ?? false;
                    int? max = FacetInt(edmType, MaxLengthFacetName);
                    if (max == null || max > 8000)
                        return TypeUsage.CreateBinaryTypeUsage(Store("varbinary(max)"), false);
                    return TypeUsage.CreateBinaryTypeUsage(Store(isFixed ? "binary" : "varbinary"), isFixed, max.Value);
                }
                default:
                    throw new NotSupportedException("No store type for " + primitive.PrimitiveTypeKind);
            }
        }

        internal static int? FacetInt(TypeUsage type, string facet)
        {
            if (type.Facets.TryGetValue(facet, false, out var f) && f.Value != null && !f.IsUnbounded)
                return Convert.ToInt32(f.Value);
            return null;
        }

        internal static bool? FacetBool(TypeUsage type, string facet)
        {
            if (type.Facets.TryGetValue(facet, false, out var f) && f.Value is bool b) return b;
            return null;
        }
    }
}
