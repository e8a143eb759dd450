/*
 * Test case row with a required UID and nullable Guid links to a batch, a connection and an
 * object.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetTestCaseList_Result
    {
        public System.Guid UID { get; set; }
        public string Name { get; set; }
        public Nullable<System.Guid> BatchUID { get; set; }
        public Nullable<System.Guid> ConnectionUID { get; set; }
        public Nullable<System.Guid> ObjectUID { get; set; }
    }
}
