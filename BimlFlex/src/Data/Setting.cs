/*
 * Maps one row of app.Settings: a key and value pair, both required, scoped to a customer and a
 * version through required foreign keys, with optional type, default and display metadata.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BimlFlex.Data
{
    [Table("app.Settings")]
    public class Setting : ISoftDelete, ISpecialFilter
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public Guid UID { get; set; }
        public Guid CustomerUID { get; set; }
        public Guid VersionUID { get; set; }
        /// <summary>
        /// Keys are limited to 100 characters and values to 200, and validation rejects longer text
        /// or null for either.
        /// </summary>
        [Required]
        [StringLength(100)]
        public string SettingKey { get; set; }
        [Required]
        [StringLength(200)]
        public string SettingValue { get; set; }
        [StringLength(200)]
        public string SettingDataType { get; set; }
        [StringLength(200)]
        public string SettingDefault { get; set; }
        [StringLength(50)]
        public string SettingDisplayGrouping { get; set; }
        /// <summary>
        /// Nullable, so a setting may have no display order.
        /// </summary>
        public short? SettingDisplayOrder { get; set; }
        [StringLength(2000)]
        public string Description { get; set; }
        public bool? IsDeleted { get; set; }
        [Column(TypeName = "datetime2")]
        public DateTime? RowLastModified { get; set; }
        [Column(TypeName="timestamp")]
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        [MaxLength(8)]
        public byte[] RowVersion { get; set; }
        
        
        [ForeignKey("CustomerUID")]
        public virtual Customer Customer { get; set; }
        
        /// <summary>
        /// Pairs with the Settings collection on Version, which names this property through
        /// InverseProperty.
        /// </summary>
        [ForeignKey("VersionUID")]
        public virtual Version Version { get; set; }
        
        
    }
}
