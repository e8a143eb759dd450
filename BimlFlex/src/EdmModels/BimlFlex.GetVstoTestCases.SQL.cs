/*
 * Test case row held as text: UID, IsDeleted and ExcludeFromBuild are strings, unlike the Guid and
 * bool forms used elsewhere. Only TestOrdinal is numeric.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetVstoTestCases_Result
    {
        /// <summary>
        /// UID is a string, so turning it into a Guid needs Guid.Parse or Guid.TryParse, and both
        /// reject text that is not a Guid.
        /// </summary>
        public string UID { get; set; }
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
        public Nullable<short> TestOrdinal { get; set; }
        public string TestMessage { get; set; }
        public string ExcludeFromBuild { get; set; }
        public string IsDeleted { get; set; }
    }
}
