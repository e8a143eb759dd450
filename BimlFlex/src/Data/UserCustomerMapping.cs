/*
 * Maps app.UserCustomerMappings, linking a User to a Customer with a soft-delete flag and row
 * version; the two Guids together form the primary key, so each pair appears once.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BimlFlex.Data
{
    [Table("app.UserCustomerMappings")]
    public partial class UserCustomerMapping : ISoftDelete
    {
        public bool? IsDeleted { get; set; }
        
        [Column(TypeName = "datetime2")]
        public DateTime? RowLastModified { get; set; }

        [Column(TypeName = "timestamp")]
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        [MaxLength(8)]
        public byte[] RowVersion { get; set; }

        /// <summary>
        /// Column Order makes CustomerUID the first part of the composite key and UserUID the
        /// second.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        public Guid CustomerUID { get; set; }
        
        [ForeignKey("CustomerUID")]
        public virtual Customer Customer { get; set; }
        
        [Key]
        [Column(Order = 1)]
        public Guid UserUID { get; set; }
        
        [ForeignKey("UserUID")]
        public virtual User User { get; set; }
    }
}
