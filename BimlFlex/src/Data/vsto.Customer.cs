/*
 * An Entity Framework entity for one row of vsto.Customers: the customer name, text flags,
 * nullable change timestamps and a database-generated key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace BimlFlex.Data
{
    [Table("vsto.Customers")]
    public class vstoCustomer
    {
        public string UID { get; set; }

        public string Customer { get; set; }
        /// <summary>
        /// IsActive is a string, like IsDeleted, so checks against it compare text rather than
        /// booleans.
        /// </summary>
        public string IsActive { get; set; }
        public string IsDeleted { get; set; }
        public DateTime? RowLastModified { get; set; }
        public string ClonedFromUID { get; set; }
        public string CustomerUID { get; set; }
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
