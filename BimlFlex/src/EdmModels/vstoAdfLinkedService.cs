/*
 * Holds one linked-service row in flat string form. Apart from two nullable dates and a long id,
 * every column is a string, including UID, CustomerUID, the KVS UIDs and IsDeleted. Unlike
 * GetAdfLinkedService_Result, it refers to its connection by a Connection string rather than a
 * ConnectionUID, and it adds VersionName, ChangeSet, ChangeDate, RowChangeType and a KVS _Name
 * column for each secret. It has no RowVersion column, so it carries no byte-array version for
 * rows.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class vstoAdfLinkedService
    {
        /// <summary>
        /// UID is a string, so comparing it with a Guid from another type needs a text form of that
        /// Guid first, and a difference in letter case or braces can make equal keys look
        /// different.
        /// </summary>
        public string UID { get; set; }
        public string Connection { get; set; }
        public string LinkedServiceType { get; set; }
        public string ConnectVia_IntegrationRuntime { get; set; }
        public string AdfAnnotations { get; set; }
        public string EncryptedCredential { get; set; }
        public string ConnectionString { get; set; }
        public string ConnectionStringKVS_SecretVersion { get; set; }
        public string ConnectionStringKVS_UID { get; set; }
        public string ConnectionStringKVS_SecretName { get; set; }
        public string PasswordKVS_SecretVersion { get; set; }
        public string PasswordKVS_UID { get; set; }
        public string PasswordKVS_SecretName { get; set; }
        public string ServicePrincipalId { get; set; }
        public string ServicePrincipalKey { get; set; }
        public string ServicePrincipalKeyKVS_SecretVersion { get; set; }
        public string ServicePrincipalKeyKVS_UID { get; set; }
        public string ServicePrincipalKeyKVS_SecretName { get; set; }
        public string Tenant { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string AccountKeyKVS_SecretVersion { get; set; }
        public string AccountKeyKVS_UID { get; set; }
        public string AccountKeyKVS_SecretName { get; set; }
        public string Db { get; set; }
        public string Credential { get; set; }
        public string CredentialKVS_SecretVersion { get; set; }
        public string CredentialKVS_UID { get; set; }
        public string CredentialKVS_SecretName { get; set; }
        public string AuthenticationMethod { get; set; }
        public string AdfLinkedServiceAuthenticationType { get; set; }
        public string Server { get; set; }
        public string CredStringKVS_SecretVersion { get; set; }
        public string CredStringKVS_UID { get; set; }
        public string CredStringKVS_SecretName { get; set; }
        /// <summary>
        /// IsDeleted is text rather than a bool, so any test on it depends on the exact text
        /// stored, and null is a separate third case.
        /// </summary>
        public string IsDeleted { get; set; }
        public Nullable<System.DateTime> RowLastModified { get; set; }
        public string ClonedFromUID { get; set; }
        public string CustomerUID { get; set; }
        public string VersionName { get; set; }
        public string ChangeSet { get; set; }
        public Nullable<System.DateTime> ChangeDate { get; set; }
        public string RowChangeType { get; set; }
        /// <summary>
        /// id is the only non-nullable numeric column, so it always holds a value.
        /// </summary>
        public long id { get; set; }
        public string SasUri { get; set; }
        public string SasUriKVS_SecretVersion { get; set; }
        public string SasUriKVS_UID { get; set; }
        public string SasUriKVS_SecretName { get; set; }
        public string SasTokenKVS_SecretVersion { get; set; }
        public string SasTokenKVS_UID { get; set; }
        public string SasTokenKVS_SecretName { get; set; }
        public string Endpoint { get; set; }
        public string Url { get; set; }
        public string DeploymentType { get; set; }
        public string Organization { get; set; }
        public string Host { get; set; }
        public string ServiceUri { get; set; }
        public string Port { get; set; }
        /// <summary>
        /// Each secret now has four KVS columns (SecretVersion, UID, SecretName and this _Name
        /// column), and nothing in this type keeps them in step.
        /// </summary>
        public string ConnectionStringKVS_Name { get; set; }
        public string PasswordKVS_Name { get; set; }
        public string ServicePrincipalKeyKVS_Name { get; set; }
        public string AccountKeyKVS_Name { get; set; }
        public string CredentialKVS_Name { get; set; }
        public string CredStringKVS_Name { get; set; }
        public string SasUriKVS_Name { get; set; }
        public string SasTokenKVS_Name { get; set; }
    }
}
