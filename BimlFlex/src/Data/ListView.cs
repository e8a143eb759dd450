/*
 * Maps a row of meta.ListView, keyed by its Name, that holds a route segment and up to 8000
 * characters of contents.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BimlFlex.Data
{
    // meta.ListView

    [System.ComponentModel.DataAnnotations.Schema.TableAttribute("meta.ListView")]
    public class ListView
    {
        /// <summary>
        /// The key is a string the caller supplies; no database generation is declared for it.
        /// </summary>
        [Key]
        [Required]
        [StringLength(150)]
        public string Name { get; set; } //Name

        [Required]
        [StringLength(150)]
        public string RouteSegment { get; set; } //RouteSegment

        [Required]
        [StringLength(8000)]
        public string Contents { get; set; } //Contents
    }
}
