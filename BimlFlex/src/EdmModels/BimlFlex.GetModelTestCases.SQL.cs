/*
 * Test case row that refers to its object, batch and connections by names held as strings rather
 * than Guids. Only TestOrdinal is numeric, and it is nullable.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetModelTestCases_Result
    {
        public string TestName { get; set; }
        public string TestAssert { get; set; }
        public string TestResultAssert { get; set; }
        public string TestExpectedResult { get; set; }
        public string TestResultDataType { get; set; }
        public string TestOperator { get; set; }
        public Nullable<short> TestOrdinal { get; set; }
        public string TestMessage { get; set; }
        /// <summary>
        /// ExcludeFromBuild is a string here, not a bool, so callers must parse it themselves.
        /// </summary>
        public string ExcludeFromBuild { get; set; }
        public string Object { get; set; }
        public string Batch { get; set; }
        public string Connection { get; set; }
        public string TestConnection { get; set; }
        public string TestResultConnection { get; set; }
        public string Name { get; set; }
    }
}
