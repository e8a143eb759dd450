/*
 * Maps one row of the app.AdfLinkedServices table to an object through data annotations: a
 * generated Guid key, a required name, non-nullable customer, version and connection keys, and
 * optional connection and credential columns, most capped at 512 characters. Several values come
 * as a group of a nullable Guid plus _SecretVersion and _SecretName strings: connection string,
 * password, service principal key, account key, credential, CredString, SAS URI and SAS token. The
 * class also carries a nullable IsDeleted flag, a datetime2 modification time and a store-computed
 * row version, and is partial so other declarations can add members.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Dynamic;
using Newtonsoft.Json;

namespace BimlFlex.Data
{
    [Table("app.AdfLinkedServices")]
    public partial class AdfLinkedService : ISoftDelete, ISpecialFilter
    {
        /// <summary>
        /// Marked as generated on add, so the store or the framework supplies the key when the row
        /// is inserted.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public Guid UID { get; set; }

        /// <summary>
        /// Required makes validation reject a null or empty name, and StringLength rejects names
        /// over 512 characters.
        /// </summary>
        [Required]
        [StringLength(512)]
        public string Name { get; set; }
        
        [StringLength(512)]
        public string LinkedServiceType { get; set; }
        
        /// <summary>
        /// Unlike the nullable KVS keys below, CustomerUID, VersionUID and ConnectionUID are plain
        /// Guids, so every row holds a value for each of them.
        /// </summary>
        public Guid CustomerUID { get; set; }
        
        public Guid VersionUID { get; set; }

        public Guid ConnectionUID { get; set; }
        
        [StringLength(512)]
        public string ConnectVia_IntegrationRuntime { get; set; }
        
        [StringLength(512)]
        public string AdfAnnotations { get; set; }
        
        [StringLength(512)]
        public string EncryptedCredential { get; set; }
        
        [StringLength(512)]
        public string ConnectionString { get; set; }
        
        [StringLength(512)]
        public string ConnectionStringKVS_SecretVersion { get; set; }
        
        /// <summary>
        /// Nullable, so a row may leave it empty; the matching ConnectionStringKVS_SecretName is
        /// declared further down with the other _SecretName columns, not beside this one.
        /// </summary>
        public Guid? ConnectionStringKVS_UID { get; set; }
        
        [StringLength(512)]
        public string PasswordKVS_SecretVersion { get; set; }
        
        public Guid? PasswordKVS_UID { get; set; }
        
        [StringLength(512)]
        public string ServicePrincipalId { get; set; }
        
        [StringLength(512)]
        public string ServicePrincipalKey { get; set; }
        
        [StringLength(512)]
        public string ServicePrincipalKeyKVS_SecretVersion { get; set; }
        
        public Guid? ServicePrincipalKeyKVS_UID { get; set; }
        
        [StringLength(512)]
        public string Tenant { get; set; }
        
        [StringLength(512)]
        public string Username { get; set; }
        
        [StringLength(512)]
        public string Password { get; set; }
        
        [StringLength(512)]
        public string AuthenticationMethod { get; set; }

        [StringLength(512)]
        public string AccountKeyKVS_SecretVersion { get; set; }
        
        public Guid? AccountKeyKVS_UID { get; set; }
        
        [StringLength(512)]
        public string Db { get; set; }
        
        [StringLength(512)]
        public string Credential { get; set; }
        
        [StringLength(512)]
        public string CredentialKVS_SecretVersion { get; set; }
        
        public Guid? CredentialKVS_UID { get; set; }
       
        [StringLength(512)]
        public string AdfLinkedServiceAuthenticationType { get; set; }
        
        [StringLength(512)]
        public string Server { get; set; }
        
        [StringLength(512)]
        public string CredStringKVS_SecretVersion { get; set; }
        
        public Guid? CredStringKVS_UID { get; set; }

        /// <summary>
        /// Nullable bool, so code reading it must handle null as well as true and false.
        /// </summary>
        public bool? IsDeleted { get; set; }

        [Column(TypeName = "datetime2")]
        public DateTime? RowLastModified { get; set; }

        /// <summary>
        /// The database fills this timestamp column on each write and it is read back after saves;
        /// the model never sets it, and MaxLength 8 matches its 8-byte size.
        /// </summary>
        [Column(TypeName = "timestamp")]
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        [MaxLength(8)]
        public byte[] RowVersion { get; set; }
        
        public Guid? ClonedFromUID { get; set; }
        
        [StringLength(512)]
        public string ConnectionStringKVS_SecretName { get; set; }
       
        [StringLength(512)]
        public string PasswordKVS_SecretName { get; set; }
       
        [StringLength(512)]
        public string ServicePrincipalKeyKVS_SecretName { get; set; }
       
        [StringLength(512)]
        public string AccountKeyKVS_SecretName { get; set; }
       
        [StringLength(512)]
        public string CredentialKVS_SecretName { get; set; }
        
        [StringLength(512)]
        public string CredStringKVS_SecretName { get; set; }
       
        [StringLength(512)]
        public string SasUri { get; set; }
        
        [StringLength(512)]
        public string SasUriKVS_SecretVersion { get; set; }
        
        public Guid? SasUriKVS_UID { get; set; }
        
        [StringLength(512)]
        public string SasUriKVS_SecretName { get; set; }
        
        [StringLength(512)]
        public string SasTokenKVS_SecretVersion { get; set; }
        
        public Guid? SasTokenKVS_UID { get; set; }
        
        [StringLength(512)]
        public string SasTokenKVS_SecretName { get; set; }
        
        [StringLength(512)]
        public string Endpoint { get; set; }
        
        [StringLength(512)]
        public string Url { get; set; }
        
        /// <summary>
        /// Limited to 100 characters, shorter than the 512 used for most other text columns here.
        /// </summary>
        [StringLength(100)]
        public string DeploymentType { get; set; }
        
        [StringLength(512)]
        public string Organization { get; set; }
        
        [StringLength(512)]
        public string Host { get; set; }
        
        [StringLength(512)]
        public string ServiceUri { get; set; }
        
        /// <summary>
        /// Kept as text of up to 20 characters, so the model does not range-check a port number.
        /// </summary>
        [StringLength(20)]
        public string Port { get; set; }
    }
}
