/*
 * Maps one row of app.TestCases: a named test scoped to a required customer and version and,
 * optionally, to a batch, project, connection or object. It holds assert texts, the expected
 * result, an operator and a message, plus flags for logging, inheritance and build exclusion. Each
 * flag is a nullable bool, so null is a third state distinct from false.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BimlFlex.Data
{
    [Table("app.TestCases")]
    public class TestCase : ISoftDelete, ISpecialFilter
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public Guid UID { get; set; }
        [Required]
        [StringLength(100)]
        public string Name { get; set; }
        public Guid CustomerUID { get; set; }
        public Guid VersionUID { get; set; }
        public Guid? BatchUID { get; set; }
        public Guid? ProjectUID { get; set; }
        /// <summary>
        /// ConnectionUID, TestConnectionUID and TestResultConnectionUID are bare keys with no
        /// navigation property in this class, so their connections cannot be reached through this
        /// entity.
        /// </summary>
        public Guid? ConnectionUID { get; set; }
        public Guid? ObjectUID { get; set; }
        [StringLength(2000)]
        public string TestAssert { get; set; }
        public Guid? TestConnectionUID { get; set; }
        [StringLength(2000)]
        public string TestResultAssert { get; set; }
        public Guid? TestResultConnectionUID { get; set; }
        [StringLength(500)]
        public string TestExpectedResult { get; set; }
        [StringLength(200)]
        public string TestResultDataType { get; set; }
        [StringLength(100)]
        public string TestOperator { get; set; }
        /// <summary>
        /// Nullable short, so ordinals go up to 32,767 and may be absent.
        /// </summary>
        public short? TestOrdinal { get; set; }
        [StringLength(4000)]
        public string TestMessage { get; set; }
        [StringLength(20)]
        public string TestEnvironment { get; set; }
        public bool? TestLogResult { get; set; }
        public bool? ObjectInherit { get; set; }
        public bool? ExcludeFromBuild { get; set; }
        public bool? IsDeleted { get; set; }
        [Column(TypeName = "datetime2")]
        public DateTime? RowLastModified { get; set; }
        /// <summary>
        /// Filled by the database and read back after saves; the code does not set it.
        /// </summary>
        [Column(TypeName="timestamp")]
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        [MaxLength(8)]
        public byte[] RowVersion { get; set; }
        
        
        [ForeignKey("BatchUID")]
        public virtual Batch Batch { get; set; }
        
        [ForeignKey("CustomerUID")]
        public virtual Customer Customer { get; set; }
        
        [ForeignKey("ObjectUID")]
        public virtual BimlFlexObject Object { get; set; }
        
        [ForeignKey("VersionUID")]
        public virtual Version Version { get; set; }
        
        [ForeignKey("ProjectUID")]
        public virtual Project Project { get; set; }
        
    }
}
