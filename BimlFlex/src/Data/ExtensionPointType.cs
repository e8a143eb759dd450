/*
 * Maps the meta.ExtensionPointType lookup rows, each with a 16-bit identity key and a required
 * code, name and category.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BimlFlex.Data
{
    [Table("meta.ExtensionPointType")]
    public partial class ExtensionPointType
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public Int16 Id { get; set; }

        [Required]
        [StringLength(200)]
        public String Code { get; set; }
        
        [Required]
        [StringLength(500)]
        public String Name { get; set; }
        
        [Required]
        [StringLength(200)]
        public String Category { get; set; }
        
        public bool? IsEnabled { get; set; }

        /// <summary>
        /// InverseProperty pairs this collection with ExtensionPoint.ExtensionPointType, so both
        /// sides describe one relationship.
        /// </summary>
        [InverseProperty("ExtensionPointType")]
        public virtual ICollection<ExtensionPoint> ExtensionPoints { get; set; } = new HashSet<ExtensionPoint>();
    }
}
