/*
 * Maps app.UserRoleMappings, linking a User to a Role within a Customer; the three Guids together
 * form the primary key, with Column Order giving CustomerUID, UserUID, then RoleUID.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BimlFlex.Data
{
    [Table("app.UserRoleMappings")]
    public partial class UserRoleMapping : ISoftDelete
    {
        public bool? IsDeleted { get; set; }
        
        [Column(TypeName = "datetime2")]
        public DateTime? RowLastModified { get; set; }

        [Column(TypeName = "timestamp")]
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        [MaxLength(8)]
        public byte[] RowVersion { get; set; }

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
        
        /// <summary>
        /// As the third key part, RoleUID lets one user hold several roles under the same customer,
        /// one row per role, while the same triple cannot appear twice.
        /// </summary>
        [Key]
        [Column(Order = 2)]
        public Guid RoleUID { get; set; }
        
        [ForeignKey("RoleUID")]
        public virtual Role Role { get; set; }
    }
}
