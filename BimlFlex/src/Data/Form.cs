/*
 * Maps meta.Form rows keyed by a name of up to 150 characters, each with required contents of up
 * to 8000 characters.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BimlFlex.Data
{
    [Table("meta.Form")]
    public partial class Form
    {
        [Key]
        [Required]
        [StringLength(150)]
        public string Name { get; set; }
        [Required]
        [StringLength(8000)]
        public string Contents { get; set; }
    }
}
