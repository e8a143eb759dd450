/*
 * Maps a row of app.Batches, tying each batch to a Customer and a Version through foreign-key
 * navigations and exposing its custom attributes, projects and test cases as collections. The
 * thread count, container count and three flags are nullable, so code reading them must handle a
 * missing value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BimlFlex.Data
{
    [Table("app.Batches")]
    public partial class Batch : ISoftDelete, ISpecialFilter
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public Guid UID { get; set; }

        [Required]
        [StringLength(100)]
        public string Name { get; set; }
        
        public Int16? NoOfThreads { get; set; }
        
        public bool? UseSsisExpress { get; set; }
        
        public bool? UseOrchestration { get; set; }
        
        /// <summary>
        /// DefaultValue is only metadata for designers and serializers; it does not set the
        /// property, so a new Batch has a null PrecedenceConstraint until one is assigned.
        /// </summary>
        [StringLength(20)]
        [DefaultValue("Success")]
        public string PrecedenceConstraint { get; set; }
        
        public Int16? NoOfContainers { get; set; }
        
        [StringLength(2000)]
        public string Description { get; set; }

        public bool? IsDeleted { get; set; }

        [Column(TypeName = "datetime2")]
        public DateTime? RowLastModified { get; set; }

        [Column(TypeName = "timestamp")]
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        [MaxLength(8)]
        public byte[] RowVersion { get; set; }

        public Guid CustomerUID { get; set; }
        
        [ForeignKey("CustomerUID")]
        public virtual Customer Customer { get; set; }
     
        public Guid VersionUID { get; set; }
        
        [ForeignKey("VersionUID")]
        public virtual Version Version { get; set; }

        /// <summary>
        /// Each collection starts as an empty HashSet, so a new Batch can be added to without a
        /// null check.
        /// </summary>
        public virtual ICollection<CustomAttribute> CustomAttributes { get; set; } = new HashSet<CustomAttribute>();
        
        public virtual ICollection<Project> Projects { get; set; } = new HashSet<Project>();
        
        public virtual ICollection<TestCase> TestCases { get; set; } = new HashSet<TestCase>();
    }
}
