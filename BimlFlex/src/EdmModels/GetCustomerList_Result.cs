/*
 * Holds a customer's UID and Name with two nullable flags, and has no behaviour.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetCustomerList_Result
    {
        public System.Guid UID { get; set; }
        public string Name { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
    }
}
