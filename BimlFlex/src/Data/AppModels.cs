using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Security.Claims;
using System.Text.RegularExpressions;
using System.Threading;

namespace BimlFlex.Data
{
    /// <summary>
    /// Authentication result mapped to security.UserAuthentication. A new instance starts out
    /// unauthenticated.
    /// </summary>
    [Table("UserAuthentication", Schema = "security")]
    public class AppUserAuth
    {
        /// <summary>
        /// The defaults mean an unfilled instance carries a placeholder name and an empty token
        /// rather than nulls.
        /// </summary>
        public AppUserAuth()
        {
            UserName = "Not authorized";
            BearerToken = string.Empty;
        }

        [Required]
        [Key]
        public int UserAuthenticationKey { get; set; }
        public string UserName { get; set; }
        public string BearerToken { get; set; }
        public bool IsAuthenticated { get; set; }
        public List<AppUserClaim> Claims { get; set; }
    }

    /// <summary>
    /// A single claim row mapped to security.UserClaim, keyed by its own Guid and linked to a user
    /// by UserId.
    /// </summary>
    [Table("UserClaim", Schema = "security")]
    public class AppUserClaim
    {
        [Required]
        [Key]
        public Guid ClaimId { get; set; }

        [Required]
        public Guid UserId { get; set; }

        [Required]
        public string ClaimType { get; set; }

        [Required]
        public string ClaimValue { get; set; }
    }

    /// <summary>
    /// Import request with options for key naming, key padding and change retention. Derived
    /// properties below normalize the raw option values.
    /// </summary>
    [Table("app.ImportRequest")]
    public class ImportRequest : AuditableEntity
    {
        public enum InferKeyType
        {
            None,
            PrimaryKey,
            UniqueKey,
            FirstColumn
        }
        public enum ImportStatus
        {
            Created,
            Importing,
            Imported,
            Failed
        }
        public enum NameFormatType
        {
            None,
            Upper,
            Lower,
            Pascal,
            Camel,
            Proper,
            Proper_Case,
        }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }

        public Guid UID { get; set; }

        public Guid SourceConnectionUID { get; set; }

        public Guid ProjectUID { get; set; }

        [ForeignKey("ProjectUID")]
        public virtual Project Project { get; set; }

        [ForeignKey("SourceConnectionUID")]
        public virtual Connection Connection { get; set; }

        public bool RetainAllChanges { get; set; }

        public bool RetainColumnOrderChanges { get; set; }

        public bool RetainDataTypeChanges { get; set; }

        public bool RetainForeignKeyChanges { get; set; }

        /// <summary>
        /// The raw value may be zero or negative; read it through PadToNearest.
        /// </summary>
        public int PadIntegrationKey { get; set; }

        public string IntegrationKeySuffix { get; set; }

        public string IntegrationKeyPrefix { get; set; }

        public string KeyColumnsEndWith { get; set; }

        public bool ImportViews { get; set; }

        public bool AddRecordSource { get; set; }

        public bool CreateIntegrationKeyReferences { get; set; }

        public string TableAndColumnNames { get; set; }

        public string InferredMetadata { get; set; }

        /// <summary>
        /// Format: schema[.table[.column]],[schema[.table[.column]]],...
        /// </summary>
        [Required]
        [StringLength(Int32.MaxValue, MinimumLength = 3)]
        [MaxLength]
        public string SchemaSelection { get; set; }

        public ImportStatus Status { get; set; }


        /// <summary>
        /// Never less than 1. For example, 0 or -4 gives 1, and 5 stays 5.
        /// </summary>
        public int PadToNearest
        {
            get
            {
                if (PadIntegrationKey <= 0)
                {
                    return 1;
                }

                return PadIntegrationKey;
            }
        }

        /// <summary>
        /// Returns null when KeyColumnsEndWith is null. Parts are not trimmed, so "Id, Key" gives
        /// "Id" and " Key".
        /// </summary>
        public string[] Suffixes
        {
            get
            {
                return KeyColumnsEndWith?.Split(',');
            }
        }

        /// <summary>
        /// Ensures exactly one trailing underscore is added. "BK" gives "BK_" and "BK_" stays as
        /// is; null or whitespace is returned unchanged.
        /// </summary>
        public string BKPrefix
        {
            get
            {
                if (string.IsNullOrWhiteSpace(IntegrationKeyPrefix) ||
                    IntegrationKeyPrefix.EndsWith("_")) return IntegrationKeyPrefix;
                return IntegrationKeyPrefix + "_";
            }
        }

        /// <summary>
        /// Mirrors BKPrefix on the leading side. "HK" gives "_HK" and "_HK" stays as is.
        /// </summary>
        public string BKSuffix
        {
            get
            {
                if (string.IsNullOrWhiteSpace(IntegrationKeySuffix) ||
                    IntegrationKeySuffix.StartsWith("_")) return IntegrationKeySuffix;
                return "_" + IntegrationKeySuffix;
            }
        }

        /// <summary> Formats the name according to the given format. </summary>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Thrown when one or more arguments are outside the required range.
        /// </exception>
        /// <param name="formatType"> Type of the format. </param>
        /// <param name="name">       The name. </param>
        /// <returns> The formatted name. </returns>
        public string GetFormattedName(NameFormatType formatType, string name)
        {
            // Null, empty and whitespace names are returned untouched for every format, including
            // the invalid ones.
            if (string.IsNullOrWhiteSpace(name))
            {
                return name;
            }

            switch (formatType)
            {
                // Example: "customer_id" becomes Pascal "CustomerId", then proper "Customer Id",
                // then "CUSTOMER_ID".
                case NameFormatType.Upper:
                    return ToProperCase(ToPascalCase(name)).ToUpperInvariant().Replace(" ", "_");
                case NameFormatType.Lower:
                    return ToProperCase(ToPascalCase(name)).ToLowerInvariant().Replace(" ", "_");
                // "customer_id" gives "Customer_Id". Spaces come only from the proper-case step,
                // so they become underscores.
                case NameFormatType.Proper_Case:
                    return ToProperCase(ToPascalCase(name)).Replace(" ", "_");
                case NameFormatType.Camel:
                    return ToCamelCase(name);
                case NameFormatType.Pascal:
                    return ToPascalCase(name);
                // "customer_id" gives "Customer Id", keeping the space.
                case NameFormatType.Proper:
                    return ToProperCase(ToPascalCase(name));
                case NameFormatType.None:
                    return name;
                default:
                    throw new ArgumentOutOfRangeException(nameof(formatType), formatType, null);
            }
        }

        /// <summary> Formats the name. </summary>
        /// <param name="nameArr">             The name array reference. </param>
        /// <param name="removeSeparators">    True to remove all separators (underscore or whitespace)
        ///  and replace them with upper case letters. </param>
        /// <param name="addSeparators">       True to add separators. </param>
        /// <param name="separator">           The separator. </param>
        private string FormatName(char[] nameArr, bool removeSeparators, bool addSeparators = false,
            string separator = "_")
        {
            var formatname = new System.Text.StringBuilder();

            // Remove underscores/spaces/dots, and capitalize the following char.
            if (removeSeparators)
            {
                for (var i = 1; i < nameArr.Length; i++)
                {
                    if (char.IsWhiteSpace(nameArr[i - 1]) || nameArr[i - 1] == '_' || nameArr[i - 1] == '.')
                    {
                        nameArr[i] = char.ToUpperInvariant(nameArr[i]);
                        nameArr[i - 1] = '\0';
                    }
                }
            }

            for (var i = 1; i < nameArr.Length; i++)
            {
                if (char.IsUpper(nameArr[i - 1]) && i > 2 && char.IsLower(nameArr[i - 2])
                ) // PRODUCT <> Product Exception to Rule P[RODUCT] > Pr
                {
                    formatname.Append(nameArr[i].ToString().ToLowerInvariant());
                }
                else
                {
                    if (char.IsUpper(nameArr[i]) && addSeparators)
                    {
                        formatname.Append(separator);
                    }

                    if (nameArr[i] != '\0')
                    {
                        formatname.Append(nameArr[i]);
                    }
                }
            }

            return formatname.ToString();
        }

        /// <summary> Converts a string to the pascal case. </summary>
        /// <param name="s"> The string to convert. </param>
        /// <returns> s as a string. </returns>
        public static string ToPascalCase(string s)
        {
            var result = new System.Text.StringBuilder();
            // Any run of characters other than ASCII letters and digits splits words. Those
            // characters are dropped, so "order-line.no" gives "OrderLineNo".
            var separators = new Regex("[^a-zA-Z0-9]+");
            var parts = separators.Split(s);

            foreach (var part in parts)
            {
                result.Append(PascalCaseSingleWord(part));
            }

            return result.ToString();
        }

        private static string PascalCaseSingleWord(string s)
        {
            // The whole part must match a sequence of digit, lowercase, all-caps or capitalized
            // runs. "ProductID" splits into "Product" and "ID", giving "ProductId". A part that
            // fails to match contributes an empty string.
            var captureGroup = Regex.Match(s, "^(?<word>\\d+|^[a-z]+|[A-Z]+|[A-Z][a-z]+|\\d[a-z]+)+$").Groups["word"];
            // ToTitleCase follows the current thread culture, so output can differ between
            // cultures.
            var textInfo = Thread.CurrentThread.CurrentCulture.TextInfo;

            var result = new System.Text.StringBuilder();
            foreach (Capture capture in captureGroup.Captures)
            {
                result.Append(textInfo.ToTitleCase(capture.Value.ToLower()));
            }

            return result.ToString();
        }

        /// <summary> Convert a string into camel case. </summary>
        /// <param name="theString"> The string to convert. </param>
        /// <returns> The given data converted to a string. </returns>
        public static string ToCamelCase(string theString)
        {
            theString = ToPascalCase(theString);
            // A name of separators or non-ASCII letters only has an empty Pascal form, which stays
            // empty.
            if (theString.Length == 0)
                return theString;
            return theString.Substring(0, 1).ToLower() + theString.Substring(1);
        }

        /// <summary> Convert a string into proper case. </summary>
        /// <param name="theString"> The string to convert. </param>
        /// <returns> theString as a string. </returns>
        public static string ToProperCase(string theString)
        {
            // Inserts a space before every uppercase letter that follows a word character, so
            // "CustomerID" gives "Customer I D". An empty input, such as the Pascal form of a name
            // without ASCII letters or digits, stays empty.
            string spaceSeparated = Regex.Replace(theString, "(?<=\\w)(?=[A-Z])", " ", RegexOptions.None);
            if (spaceSeparated.Length == 0)
                return spaceSeparated;
            return spaceSeparated.Substring(0, 1).ToUpper() + spaceSeparated.Substring(1);
        }
    }
}
