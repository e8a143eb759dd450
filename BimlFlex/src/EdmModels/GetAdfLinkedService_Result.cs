/*
 * Holds one linked-service row as plain get/set properties, with no logic, validation or defaults
 * of its own. UID is the only non-nullable column, so every other Guid, bool and date can be null,
 * and every string is null until it is set. Each secret can appear inline, as in Password or
 * ServicePrincipalKey, or as a KVS group of SecretVersion, SecretName and a nullable UID.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetAdfLinkedService_Result
    {
        /// <summary>
        /// Because it is a plain Guid rather than Nullable&lt;Guid&gt;, UID always holds a value,
        /// even on an instance where it was never assigned.
        /// </summary>
        public System.Guid UID { get; set; }
        public string Name { get; set; }
        public string LinkedServiceType { get; set; }
        /// <summary>
        /// CustomerUID, VersionUID and ConnectionUID are Nullable&lt;Guid&gt;, so reading Value
        /// without first checking HasValue throws InvalidOperationException when the column is
        /// empty.
        /// </summary>
        public Nullable<System.Guid> CustomerUID { get; set; }
        public Nullable<System.Guid> VersionUID { get; set; }
        public Nullable<System.Guid> ConnectionUID { get; set; }
        public string ConnectVia_IntegrationRuntime { get; set; }
        public string AdfAnnotations { get; set; }
        public string EncryptedCredential { get; set; }
        public string ConnectionString { get; set; }
        /// <summary>
        /// The three columns of a KVS group are independent properties, and nothing in this type
        /// keeps them consistent with one another.
        /// </summary>
        public string ConnectionStringKVS_SecretVersion { get; set; }
        public Nullable<System.Guid> ConnectionStringKVS_UID { get; set; }
        public string PasswordKVS_SecretVersion { get; set; }
        public Nullable<System.Guid> PasswordKVS_UID { get; set; }
        public string ServicePrincipalId { get; set; }
        public string ServicePrincipalKey { get; set; }
        public string ServicePrincipalKeyKVS_SecretVersion { get; set; }
        public Nullable<System.Guid> ServicePrincipalKeyKVS_UID { get; set; }
        public string Tenant { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string AccountKeyKVS_SecretVersion { get; set; }
        public Nullable<System.Guid> AccountKeyKVS_UID { get; set; }
        public string Db { get; set; }
        public string Credential { get; set; }
        public string CredentialKVS_SecretVersion { get; set; }
        public Nullable<System.Guid> CredentialKVS_UID { get; set; }
        public string AuthenticationMethod { get; set; }
        public string AdfLinkedServiceAuthenticationType { get; set; }
        public string Server { get; set; }
        public string CredStringKVS_SecretVersion { get; set; }
        public Nullable<System.Guid> CredStringKVS_UID { get; set; }
        /// <summary>
        /// IsDeleted has three states, so a test such as IsDeleted == false also skips rows where
        /// it is null.
        /// </summary>
        public Nullable<bool> IsDeleted { get; set; }
        public Nullable<System.DateTime> RowLastModified { get; set; }
        public byte[] RowVersion { get; set; }
        public Nullable<System.Guid> ClonedFromUID { get; set; }
        public string ConnectionStringKVS_SecretName { get; set; }
        public string PasswordKVS_SecretName { get; set; }
        public string ServicePrincipalKeyKVS_SecretName { get; set; }
        public string AccountKeyKVS_SecretName { get; set; }
        public string CredentialKVS_SecretName { get; set; }
        public string CredStringKVS_SecretName { get; set; }
        public string SasUri { get; set; }
        public string SasUriKVS_SecretVersion { get; set; }
        public string SasUriKVS_SecretName { get; set; }
        public Nullable<System.Guid> SasUriKVS_UID { get; set; }
        public string SasTokenKVS_SecretVersion { get; set; }
        public string SasTokenKVS_SecretName { get; set; }
        public Nullable<System.Guid> SasTokenKVS_UID { get; set; }
        public string Endpoint { get; set; }
        public string Url { get; set; }
        public string DeploymentType { get; set; }
        public string Organization { get; set; }
        public string Host { get; set; }
        public string ServiceUri { get; set; }
        /// <summary>
        /// Port is a string, so this type enforces no numeric range on it.
        /// </summary>
        public string Port { get; set; }
    }
}
