/*
 * Maps rows of meta.SnapshotType: a database-generated short id, a required code and name of at
 * most 50 characters each, and an optional enabled flag.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BimlFlex.Data
{
    [Table("meta.SnapshotType")]
    public class SnapshotType
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public short Id { get; set; }
        [Required]
        [StringLength(50)]
        public string Code { get; set; }
        [Required]
        [StringLength(50)]
        public string Name { get; set; }
        public bool? IsEnabled { get; set; }
        
        
        
    }
}
