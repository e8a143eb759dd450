/*
 * An Entity Framework entity for one row of vsto.TestCases. Unlike the other vsto entities here,
 * it types some columns beyond the timestamps: TestOrdinal is a nullable short, and TestLogResult
 * and ObjectInherit are nullable booleans. The rest stay strings.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace BimlFlex.Data
{
    [Table("vsto.TestCases")]
    public class vstoTestCase
    {
        public string UID { get; set; }

        public string Project { get; set; }
        public string Batch { get; set; }
        public string Connection { get; set; }
        public string Object { get; set; }
        public string TestName { get; set; }
        public string TestAssert { get; set; }
        public string TestConnection { get; set; }
        public string TestResultAssert { get; set; }
        public string TestResultConnection { get; set; }
        public string TestExpectedResult { get; set; }
        public string TestResultDataType { get; set; }
        public string TestOperator { get; set; }
        /// <summary>
        /// As a short?, TestOrdinal holds values from -32768 to 32767 or null. Sorting on it is
        /// numeric, so 2 comes before 10, unlike the string ordinals elsewhere.
        /// </summary>
        public short? TestOrdinal { get; set; }
        public string TestMessage { get; set; }
        public string TestEnvironment { get; set; }
        /// <summary>
        /// TestLogResult and ObjectInherit are bool?, so a NULL column loads as null. Code that
        /// needs a plain bool must pick a default; for example, GetValueOrDefault() gives false.
        /// </summary>
        public bool? TestLogResult { get; set; }
        public bool? ObjectInherit { get; set; }
        public string ExcludeFromBuild { get; set; }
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
