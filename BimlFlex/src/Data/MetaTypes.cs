/*
 * Entity Framework classes mapped by data annotations to lookup tables in the meta schema, a
 * settings table, and user, role, user-setting and data-source tables in the app schema. The
 * annotations fix each table name, key, column type and length, and which values the database
 * rather than the code supplies. Lookup rows share one shape: a short identity key, a required
 * code of up to 20 characters, a required name of up to 50 and a nullable enabled flag. The app
 * tables keyed by Guid also carry a deleted flag, a last-modified time and a row version that the
 * database computes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BimlFlex.Data
{
    /// <summary>
    /// Maps to meta.AttributeType; the same attribute pattern repeats for each lookup class below.
    /// </summary>
    [Table("meta.AttributeType")]
    public class AttributeType
    {
        /// <summary>
        /// Identity: the database assigns the value on insert, so an Id set on a new entity is not
        /// sent.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public short Id { get; set; }

        /// <summary>
        /// Required and StringLength are checked by Entity Framework validation before saving, so a
        /// null code or one over 20 characters makes SaveChanges fail.
        /// </summary>
        [Required, StringLength(20)]
        public string Code { get; set; }

        [Required, StringLength(50)]
        public string Name { get; set; }

        /// <summary>
        /// Nullable, so a row may leave the flag unset rather than true or false.
        /// </summary>
        public bool? IsEnabled { get; set; }
    }

    [Table("meta.ChangeType")]
    public class ChangeType
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public short Id { get; set; }

        [Required, StringLength(20)]
        public string Code { get; set; }

        [Required, StringLength(50)]
        public string Name { get; set; }

        public bool? IsEnabled { get; set; }
    }

    [Table("meta.DataType")]
    public class DataType
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public short Id { get; set; }

        [Required, StringLength(20)]
        public string Code { get; set; }

        [Required, StringLength(50)]
        public string Name { get; set; }

        [StringLength(50)]
        public string BusinessName { get; set; }

        public bool? IsEnabled { get; set; }
    }

    [Table("meta.IntegrationStage")]
    public class IntegrationStage
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public short Id { get; set; }

        [Required, StringLength(20)]
        public string Code { get; set; }

        [Required, StringLength(50)]
        public string Name { get; set; }

        public bool? IsEnabled { get; set; }
    }

    [Table("meta.IntegrationTemplate")]
    public class IntegrationTemplate
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public short Id { get; set; }

        [Required, StringLength(20)]
        public string Code { get; set; }

        [Required, StringLength(50)]
        public string Name { get; set; }

        public bool? IsEnabled { get; set; }
    }

    [Table("meta.ObjectType")]
    public class ObjectType
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public short Id { get; set; }

        [Required, StringLength(20)]
        public string Code { get; set; }

        [Required, StringLength(50)]
        public string Name { get; set; }

        /// <summary>
        /// Free text of up to 50 characters; its format is not checked here.
        /// </summary>
        [StringLength(50)]
        public string EligibleIntegrationStages { get; set; }

        public bool? IsSourceModel { get; set; }

        public bool? IsBusinessModel { get; set; }

        public bool? IsEnabled { get; set; }
    }

    [Table("meta.SettingType")]
    public class SettingType
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public short Id { get; set; }

        [Required, StringLength(20)]
        public string Code { get; set; }

        [Required, StringLength(50)]
        public string Name { get; set; }

        public bool? IsEnabled { get; set; }
    }

    [Table("meta.PartitionScheme")]
    public class PartitionScheme
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public short Id { get; set; }

        [Required, StringLength(20)]
        public string Code { get; set; }

        [Required, StringLength(50)]
        public string Name { get; set; }

        public bool? IsEnabled { get; set; }
    }

    [Table("meta.BimlFlexSetting")]
    public class BimlFlexSetting
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public short Id { get; set; }

        /// <summary>
        /// The only required text of a setting row; value, data type and description may all be
        /// null.
        /// </summary>
        [Required, StringLength(100)]
        public string SettingKey { get; set; }

        [StringLength(200)]
        public string SettingValue { get; set; }

        [StringLength(200)]
        public string SettingDataType { get; set; }

        [StringLength(2000)]
        public string Description { get; set; }
    }

    [Table("app.Users")]
    public class User : ISoftDelete
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public Guid UID { get; set; }

        [Required, StringLength(255)]
        public string UserName { get; set; }

        [StringLength(255)]
        public string Email { get; set; }

        public bool? IsBlocked { get; set; }

        public bool? IsDeleted { get; set; }

        /// <summary>
        /// datetime2 keeps the full .NET DateTime range and precision, which the older datetime
        /// type does not.
        /// </summary>
        [Column(TypeName = "datetime2")]
        public DateTime? RowLastModified { get; set; }

        /// <summary>
        /// Filled by the database on every insert and update; Computed makes Entity Framework never
        /// write it and read it back after each save. Eight bytes, the size of a SQL Server
        /// rowversion.
        /// </summary>
        [Column(TypeName = "timestamp")]
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        [MaxLength(8)]
        public byte[] RowVersion { get; set; }
    }

    [Table("app.Roles")]
    public class Role : ISoftDelete
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public Guid UID { get; set; }

        [Required, StringLength(50)]
        public string Name { get; set; }

        public bool? IsDeleted { get; set; }

        [Column(TypeName = "datetime2")]
        public DateTime? RowLastModified { get; set; }

        [Column(TypeName = "timestamp")]
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        [MaxLength(8)]
        public byte[] RowVersion { get; set; }
    }

    [Table("app.UserSettings")]
    public class UserSetting : ISoftDelete
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public Guid UID { get; set; }

        /// <summary>
        /// Foreign key to Users.UID, tied to the User navigation below.
        /// </summary>
        public Guid UserUID { get; set; }

        [Required, StringLength(100)]
        public string SettingKey { get; set; }

        [StringLength(2000)]
        public string SettingValue { get; set; }

        public bool? IsDeleted { get; set; }

        [Column(TypeName = "datetime2")]
        public DateTime? RowLastModified { get; set; }

        [Column(TypeName = "timestamp")]
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        [MaxLength(8)]
        public byte[] RowVersion { get; set; }

        /// <summary>
        /// virtual lets Entity Framework load the user lazily through a proxy when lazy loading is
        /// on; the same row can also be reached through UserUID alone.
        /// </summary>
        [ForeignKey("UserUID")]
        public virtual User User { get; set; }
    }

    /// <summary>
    /// A source database whose schema is read by the provider named in Provider ("TSQL").
    /// </summary>
    [Table("app.DataSources")]
    public class DataSource
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }

        [Required, StringLength(100)]
        public string Name { get; set; }

        [Required, StringLength(20)]
        public string Provider { get; set; }

        [Required, StringLength(1000)]
        public string ConnectionString { get; set; }

        /// <summary>
        /// Optional; null leaves the schema unset.
        /// </summary>
        [StringLength(128)]
        public string Schema { get; set; }
    }
}
