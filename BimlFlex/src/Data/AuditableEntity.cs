/*
 * Holds creation and modification audit columns with explicit column names; JsonIgnore keeps the
 * four created and modified members out of Json.NET output and input, while RowLastModified and
 * RowVersion are still serialized.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BimlFlex.Data
{
    public partial class AuditableEntity
    {
        [JsonIgnore]
        [Required]
        [Column("CreatedBy")]
        [MaxLength(255)]
        public string CreatedBy { get; set; }

        /// <summary>
        /// Non-nullable, so an unset value defaults to DateTime.MinValue.
        /// </summary>
        [JsonIgnore]
        [Column("CreatedOn")]
        public DateTime CreatedOn { get; set; }

        [JsonIgnore]
        [Required]
        [Column("ModifiedBy")]
        [MaxLength(255)]
        public string ModifiedBy { get; set; }

        [JsonIgnore]
        [Column("ModifiedOn")]
        public DateTime ModifiedOn { get; set; }

        [Column(TypeName = "datetime2")]
        public DateTime? RowLastModified { get; set; }

        [Column(TypeName = "timestamp")]
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        [MaxLength(8)]
        public byte[] RowVersion { get; set; }
    }
}
