/*
 * Maps rows of meta.SnapshotTables, each naming a table by schema and name with a required
 * ordering text and a numeric solve order; the short identity key caps ids at 32,767.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BimlFlex.Data
{
    [Table("meta.SnapshotTables")]
    public class SnapshotTable
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public short Id { get; set; }
        [Required]
        [StringLength(128)]
        public string TableSchema { get; set; }
        [Required]
        [StringLength(128)]
        public string TableName { get; set; }
        [Required]
        [StringLength(500)]
        public string DataOrderBy { get; set; }
        public short SolveOrder { get; set; }
        public bool? IsEnabled { get; set; }
        
        
        
        
    }
}
