// A small code-first model shaped like the server's: Guid identity keys, a computed [Timestamp]-like
// RowVersion, schema-qualified tables, navigation properties, nullable DateTime, sized strings.
namespace EntityFramework.PostgreSql.Tests
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;

    [Table("eftest_app.Customers")]
    public class Customer
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public Guid UID { get; set; }
        [Required, StringLength(100)]
        public string Name { get; set; }
        [StringLength(2000)]
        public string Description { get; set; }
        public bool? IsDeleted { get; set; }
        [Column(TypeName = "datetime2")]
        public DateTime? RowLastModified { get; set; }
        [Column(TypeName = "timestamp"), DatabaseGenerated(DatabaseGeneratedOption.Computed), MaxLength(8)]
        public byte[] RowVersion { get; set; }
        public virtual ICollection<Project> Projects { get; set; } = new HashSet<Project>();
    }

    [Table("eftest_meta.Projects")]
    public class Project
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public Guid UID { get; set; }
        [Required, StringLength(100)]
        public string Name { get; set; }
        public Guid CustomerUID { get; set; }
        public short Priority { get; set; }
        public byte? Level { get; set; }
        public long Size { get; set; }
        public decimal Amount { get; set; }
        public double Ratio { get; set; }
        public string Notes { get; set; }
        [Column(TypeName = "datetime2")]
        public DateTime CreatedOn { get; set; }
        public short? KindId { get; set; }
        [Timestamp]
        public byte[] RowVersion { get; set; }
        [ForeignKey("CustomerUID")]
        public virtual Customer Customer { get; set; }
        [ForeignKey("KindId")]
        public virtual Kind Kind { get; set; }
    }

    [Table("Kinds")]
    public class Kind
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public short Id { get; set; }
        [Required, StringLength(20)]
        public string Code { get; set; }
    }

    [DbConfigurationType(typeof(PgDbConfiguration))]
    public class TestDbContext : DbContext
    {
        static TestDbContext() { Database.SetInitializer<TestDbContext>(null); }

        public TestDbContext(string connectionString) : base(connectionString) { }

        public DbSet<Customer> Customers { get; set; }
        public DbSet<Project> Projects { get; set; }
        public DbSet<Kind> Kinds { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.HasDefaultSchema("eftest_app");
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.PluralizingTableNameConvention>();
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.OneToManyCascadeDeleteConvention>();
            modelBuilder.Entity<Project>().Property(p => p.Amount).HasPrecision(18, 4);
        }
    }
}
