/*
 * Maps a row of app.ExtensionPoints holding a file name and its Biml text, linked to a type, a
 * customer and a version through foreign-key navigations.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BimlFlex.Data
{
    [Table("app.ExtensionPoints")]
    public partial class ExtensionPoint : ISpecialFilter
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public Guid UID { get; set; }
        
        /// <summary>
        /// FileName and Biml carry no length limit, unlike most text columns in this model.
        /// </summary>
        public string FileName { get; set; }
        
        public string Biml { get; set; }
        
        /// <summary>
        /// Int16 to match the Int16 key of ExtensionPointType; non-nullable, so every row needs a
        /// type.
        /// </summary>
        public Int16 ExtensionPointTypeId { get; set; }

        [ForeignKey("ExtensionPointTypeId")]
        public virtual ExtensionPointType ExtensionPointType { get; set; }

        public Guid CustomerUID { get; set; }

        [ForeignKey("CustomerUID")]
        public virtual Customer Customer { get; set; }

        public Guid VersionUID { get; set; }

        [ForeignKey("VersionUID")]
        public virtual Version Version { get; set; }

        public bool? IsDeleted { get; set; }

        [Column(TypeName = "datetime2")]
        public DateTime? RowLastModified { get; set; }

        [Column(TypeName = "timestamp")]
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        [MaxLength(8)]
        public byte[] RowVersion { get; set; }
    }
}
