/*
 * Adds a method to the entity context that runs the SetBusinessTypes function import through the
 * underlying ObjectContext. Each argument becomes a named ObjectParameter, and the call's integer
 * result is returned unchanged.
 */
namespace BimlFlex.EdmModels
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Core.Objects;
    
    internal partial class BimlFlexEntities : DbContext
    {
        /// <summary>
        /// Returns what ObjectContext.ExecuteFunction reports, the number of rows affected; being
        /// virtual, it can be overridden in a subclass.
        /// </summary>
        public virtual int SetBusinessTypes(string customerUID, string versionName, string changeSet, string userName, Nullable<bool> isUserMode)
        {
            // A null argument still produces a parameter, typed string with no value, so all five
            // names always reach the function and the database receives NULL rather than a missing
            // argument.
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));
    
            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));
    
            var changeSetParameter = changeSet != null ?
                new ObjectParameter("ChangeSet", changeSet) :
                new ObjectParameter("ChangeSet", typeof(string));
    
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            // The same rule applies to the nullable bool: no value becomes a bool-typed parameter
            // with no value.
            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));
    
            // The cast exposes the ObjectContext behind this DbContext, and the parameter names
            // must match those declared for the function import.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetBusinessTypes", customerUIDParameter, versionNameParameter, changeSetParameter, userNameParameter, isUserModeParameter);
        }
    }
}
