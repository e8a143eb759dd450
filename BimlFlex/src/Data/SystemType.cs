/*
 * Maps one row of meta.SystemType, which connections and data type mappings reference. Unlike the
 * app tables, it has no soft-delete flag, modification time or row version.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BimlFlex.Data
{
    [Table("meta.SystemType")]
    public class SystemType
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public short Id { get; set; }
        [Required]
        [StringLength(20)]
        public string Code { get; set; }
        [Required]
        [StringLength(250)]
        public string Name { get; set; }
        [StringLength(250)]
        public string LinkedServiceNode { get; set; }
        /// <summary>
        /// StartDelimiter, EndDelimiter and IgnoreSchema each hold at most one character.
        /// </summary>
        [StringLength(1)]
        public string StartDelimiter { get; set; }
        [StringLength(1)]
        public string EndDelimiter { get; set; }
        [StringLength(1)]
        public string IgnoreSchema { get; set; }
        [StringLength(200)]
        public string SqlHashPattern { get; set; }
        public bool? IsEnabled { get; set; }
        public bool? IsCloudEnabled { get; set; }
        [StringLength(50)]
        public string EligibleIntegrationStages { get; set; }
        [StringLength(50)]
        public string EligibleConnectionTypes { get; set; }
        
        /// <summary>
        /// Pairs with the SystemType navigation on Connection; DataTypeMappings below has no
        /// attribute and relies on Entity Framework conventions to find its pairing.
        /// </summary>
        [InverseProperty("SystemType")]
        public virtual System.Collections.Generic.ICollection<Connection> Connections { get; set; } = new HashSet<Connection>();
        
        public virtual System.Collections.Generic.ICollection<DataTypeMapping> DataTypeMappings { get; set; } = new HashSet<DataTypeMapping>();
        
    }
}
