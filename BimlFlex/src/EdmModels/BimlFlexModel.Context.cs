/*
 * Exposes database functions mapped in the entity model as typed C# calls on the BimlFlexEntities
 * context. Each method turns its arguments into named ObjectParameter objects, sending a typed
 * NULL for any absent argument, and then runs the function import of the same name through the
 * underlying ObjectContext. The Get methods share one signature: customer and version GUIDs, a
 * user name and three filter flags. They return entity rows. The Set methods share another
 * signature: customer and version as strings, a change set, a user name and a mode flag. They
 * return an integer count. The methods keep no state of their own between calls, so each one
 * stands alone and they can be called in any order.
 */
namespace BimlFlex.EdmModels
{
 using System;
 using System.Data.Entity;
 using System.Data.Entity.Infrastructure;
 using BimlFlex.EdmModels;
 using System.Data.Entity.Core.Objects;

 internal partial class BimlFlexEntities : DbContext
 {
  /// <summary>
  /// Runs the GetBusinessSubjectList function import and returns its rows as
  /// appBusinessSubjectList_Result objects. Because the method is virtual, a subclass such as a
  /// test double can override it without reaching the database.
  /// </summary>
  public virtual ObjectResult<appBusinessSubjectList_Result> GetBusinessSubjectList(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> useMyExclusions, Nullable<bool> showDeleted, Nullable<bool> showExcluded)
  {
   // Each ternary chooses between two constructors. With a value, the parameter carries that
   // value. With none, it carries only the CLR type, so Entity Framework can still map it to a
   // store type and send NULL. For example, customerUID = null yields a Guid-typed CustomerUID
   // parameter whose value is NULL.
   var customerUIDParameter = customerUID.HasValue ?
    new ObjectParameter("CustomerUID", customerUID) :
    new ObjectParameter("CustomerUID", typeof(System.Guid));

   // The string name is how the argument is matched to the function import's parameter in the
   // model. Renaming it here without changing the model breaks the call.
   var versionUIDParameter = versionUID.HasValue ?
    new ObjectParameter("VersionUID", versionUID) :
    new ObjectParameter("VersionUID", typeof(System.Guid));

   // For strings, only null counts as missing. An empty string is not null, so it is sent as an
   // empty string rather than as NULL.
   var userNameParameter = userName != null ?
    new ObjectParameter("UserName", userName) :
    new ObjectParameter("UserName", typeof(string));

   // For nullable flags, HasValue decides. A value of false is real and is passed as false, while
   // null sends a NULL bool parameter, so null and false can reach the database as different
   // inputs.
   var useMyExclusionsParameter = useMyExclusions.HasValue ?
    new ObjectParameter("UseMyExclusions", useMyExclusions) :
    new ObjectParameter("UseMyExclusions", typeof(bool));

   var showDeletedParameter = showDeleted.HasValue ?
    new ObjectParameter("ShowDeleted", showDeleted) :
    new ObjectParameter("ShowDeleted", typeof(bool));

   var showExcludedParameter = showExcluded.HasValue ?
    new ObjectParameter("ShowExcluded", showExcluded) :
    new ObjectParameter("ShowExcluded", typeof(bool));

   // DbContext implements IObjectContextAdapter explicitly, so the cast is needed to reach the
   // ObjectContext and its ExecuteFunction. The ObjectResult reads rows from the executed command
   // and can be enumerated only once. Copy it, for example with ToList, if the rows are needed
   // more than once.
   return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<appBusinessSubjectList_Result>("GetBusinessSubjectList", customerUIDParameter, versionUIDParameter, userNameParameter, useMyExclusionsParameter, showDeletedParameter, showExcludedParameter);
  }
  
  /// <summary>
  /// Sends a change set to the SetBusinessEntities function import. Unlike the Get methods, the
  /// customer arrives as a string and the version by name, so no Guid parsing or check happens here
  /// and the strings pass through unchanged.
  /// </summary>
  public virtual int SetBusinessEntities(string customerUID, string versionName, string changeSet, string userName, Nullable<bool> isUserMode)
  {
   // A null customerUID does not throw here. It becomes a string-typed NULL parameter, and any
   // handling of it is left to the database function.
   var customerUIDParameter = customerUID != null ?
    new ObjectParameter("CustomerUID", customerUID) :
    new ObjectParameter("CustomerUID", typeof(string));

   var versionNameParameter = versionName != null ?
    new ObjectParameter("VersionName", versionName) :
    new ObjectParameter("VersionName", typeof(string));

   // The whole change set travels as one string value. Nothing here parses, splits or validates
   // it, so its format is defined only by the function that receives it.
   var changeSetParameter = changeSet != null ?
    new ObjectParameter("ChangeSet", changeSet) :
    new ObjectParameter("ChangeSet", typeof(string));

   var userNameParameter = userName != null ?
    new ObjectParameter("UserName", userName) :
    new ObjectParameter("UserName", typeof(string));

   // As in the Get methods, a null isUserMode is sent as a NULL bool, which is a different input
   // from an explicit false.
   var isUserModeParameter = isUserMode.HasValue ?
    new ObjectParameter("IsUserMode", isUserMode) :
    new ObjectParameter("IsUserMode", typeof(bool));

   // The non-generic ExecuteFunction returns the affected-row count the command reports, not any
   // rows it returns. Callers reading it as a success flag should bear in mind that the count
   // depends on what the database function does.
   return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetBusinessEntities", customerUIDParameter, versionNameParameter, changeSetParameter, userNameParameter, isUserModeParameter);
  }
  
  /// <summary>
  /// Same five-parameter pattern as SetBusinessEntities, but it calls the
  /// SetBusinessEntityRelationships function import. Only the function name differs, so a change to
  /// the shared parameters must be made in every Set method.
  /// </summary>
  public virtual int SetBusinessEntityRelationships(string customerUID, string versionName, string changeSet, string userName, Nullable<bool> isUserMode)
  {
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

   var isUserModeParameter = isUserMode.HasValue ?
    new ObjectParameter("IsUserMode", isUserMode) :
    new ObjectParameter("IsUserMode", typeof(bool));

   // The function name string here must match the model's import exactly. A mismatch shows up only
   // when the method runs, not at compile time.
   return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetBusinessEntityRelationships", customerUIDParameter, versionNameParameter, changeSetParameter, userNameParameter, isUserModeParameter);
  }
  
  /// <summary>
  /// Applies a change set through the SetBusinessEntityTypes function import, building the same
  /// five parameters in the same way as the other Set methods.
  /// </summary>
  public virtual int SetBusinessEntityTypes(string customerUID, string versionName, string changeSet, string userName, Nullable<bool> isUserMode)
  {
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

   var isUserModeParameter = isUserMode.HasValue ?
    new ObjectParameter("IsUserMode", isUserMode) :
    new ObjectParameter("IsUserMode", typeof(bool));

   // Returns the count reported by SetBusinessEntityTypes. Null arguments above have already been
   // turned into typed NULL values, not dropped.
   return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetBusinessEntityTypes", customerUIDParameter, versionNameParameter, changeSetParameter, userNameParameter, isUserModeParameter);
  }
  
  /// <summary>
  /// Passes a change set to the SetBusinessModelConfigurations function import. Parameter names and
  /// null handling match the other Set methods.
  /// </summary>
  public virtual int SetBusinessModelConfigurations(string customerUID, string versionName, string changeSet, string userName, Nullable<bool> isUserMode)
  {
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

   var isUserModeParameter = isUserMode.HasValue ?
    new ObjectParameter("IsUserMode", isUserMode) :
    new ObjectParameter("IsUserMode", typeof(bool));

   // Executes immediately when called. The context's change tracker plays no part, so there is no
   // need to call SaveChanges after it.
   return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetBusinessModelConfigurations", customerUIDParameter, versionNameParameter, changeSetParameter, userNameParameter, isUserModeParameter);
  }
  
  /// <summary>
  /// Sends a change set to the SetBusinessModelEntities function import using the shared Set
  /// parameter pattern.
  /// </summary>
  public virtual int SetBusinessModelEntities(string customerUID, string versionName, string changeSet, string userName, Nullable<bool> isUserMode)
  {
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

   var isUserModeParameter = isUserMode.HasValue ?
    new ObjectParameter("IsUserMode", isUserMode) :
    new ObjectParameter("IsUserMode", typeof(bool));

   return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetBusinessModelEntities", customerUIDParameter, versionNameParameter, changeSetParameter, userNameParameter, isUserModeParameter);
  }
  
  /// <summary>
  /// Sends a change set to the SetBusinessModelEntityRelationships function import using the shared
  /// Set parameter pattern.
  /// </summary>
  public virtual int SetBusinessModelEntityRelationships(string customerUID, string versionName, string changeSet, string userName, Nullable<bool> isUserMode)
  {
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

   var isUserModeParameter = isUserMode.HasValue ?
    new ObjectParameter("IsUserMode", isUserMode) :
    new ObjectParameter("IsUserMode", typeof(bool));

   // As with every Set method, the parameters are built fresh on each call and are not reused
   // across calls.
   return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetBusinessModelEntityRelationships", customerUIDParameter, versionNameParameter, changeSetParameter, userNameParameter, isUserModeParameter);
  }
  
  /// <summary>
  /// Sends a change set to the SetBusinessModels function import. The customer and version are
  /// identified by strings, as in the other Set methods.
  /// </summary>
  public virtual int SetBusinessModels(string customerUID, string versionName, string changeSet, string userName, Nullable<bool> isUserMode)
  {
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

   var isUserModeParameter = isUserMode.HasValue ?
    new ObjectParameter("IsUserMode", isUserMode) :
    new ObjectParameter("IsUserMode", typeof(bool));

   // Returns the integer count from SetBusinessModels. No result rows are materialised.
   return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetBusinessModels", customerUIDParameter, versionNameParameter, changeSetParameter, userNameParameter, isUserModeParameter);
  }
  
  /// <summary>
  /// Sends a change set to the SetBusinessSubjects function import, the write counterpart in name
  /// to GetBusinessSubjectList. Note that its customer argument is a string, whereas the Get method
  /// takes a Guid.
  /// </summary>
  public virtual int SetBusinessSubjects(string customerUID, string versionName, string changeSet, string userName, Nullable<bool> isUserMode)
  {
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

   var isUserModeParameter = isUserMode.HasValue ?
    new ObjectParameter("IsUserMode", isUserMode) :
    new ObjectParameter("IsUserMode", typeof(bool));

   // The five parameters are passed as named ObjectParameter objects, so the function import
   // receives them by name.
   return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetBusinessSubjects", customerUIDParameter, versionNameParameter, changeSetParameter, userNameParameter, isUserModeParameter);
  }
  
  /// <summary>
  /// Same six-parameter pattern as GetBusinessSubjectList, but it calls GetBusinessAttributeList
  /// and maps each row to appBusinessAttributeList_Result.
  /// </summary>
  public virtual ObjectResult<appBusinessAttributeList_Result> GetBusinessAttributeList(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> useMyExclusions, Nullable<bool> showDeleted, Nullable<bool> showExcluded)
  {
   // A Guid-typed NULL is sent when no customer is given. Whether that means all customers or none
   // is decided by the database function, not here.
   var customerUIDParameter = customerUID.HasValue ?
    new ObjectParameter("CustomerUID", customerUID) :
    new ObjectParameter("CustomerUID", typeof(System.Guid));

   var versionUIDParameter = versionUID.HasValue ?
    new ObjectParameter("VersionUID", versionUID) :
    new ObjectParameter("VersionUID", typeof(System.Guid));

   var userNameParameter = userName != null ?
    new ObjectParameter("UserName", userName) :
    new ObjectParameter("UserName", typeof(string));

   var useMyExclusionsParameter = useMyExclusions.HasValue ?
    new ObjectParameter("UseMyExclusions", useMyExclusions) :
    new ObjectParameter("UseMyExclusions", typeof(bool));

   var showDeletedParameter = showDeleted.HasValue ?
    new ObjectParameter("ShowDeleted", showDeleted) :
    new ObjectParameter("ShowDeleted", typeof(bool));

   var showExcludedParameter = showExcluded.HasValue ?
    new ObjectParameter("ShowExcluded", showExcluded) :
    new ObjectParameter("ShowExcluded", typeof(bool));

   // The generic type argument decides which result class each row is materialised into. It must
   // match the columns the function import returns.
   return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<appBusinessAttributeList_Result>("GetBusinessAttributeList", customerUIDParameter, versionUIDParameter, userNameParameter, useMyExclusionsParameter, showDeletedParameter, showExcludedParameter);
  }
  
  /// <summary>
  /// Reads classification rows through the GetBusinessClassificationList function import, using the
  /// same customer, version, user and three filter flags as the other Get methods.
  /// </summary>
  public virtual ObjectResult<appBusinessClassificationList_Result> GetBusinessClassificationList(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> useMyExclusions, Nullable<bool> showDeleted, Nullable<bool> showExcluded)
  {
   var customerUIDParameter = customerUID.HasValue ?
    new ObjectParameter("CustomerUID", customerUID) :
    new ObjectParameter("CustomerUID", typeof(System.Guid));

   var versionUIDParameter = versionUID.HasValue ?
    new ObjectParameter("VersionUID", versionUID) :
    new ObjectParameter("VersionUID", typeof(System.Guid));

   var userNameParameter = userName != null ?
    new ObjectParameter("UserName", userName) :
    new ObjectParameter("UserName", typeof(string));

   var useMyExclusionsParameter = useMyExclusions.HasValue ?
    new ObjectParameter("UseMyExclusions", useMyExclusions) :
    new ObjectParameter("UseMyExclusions", typeof(bool));

   var showDeletedParameter = showDeleted.HasValue ?
    new ObjectParameter("ShowDeleted", showDeleted) :
    new ObjectParameter("ShowDeleted", typeof(bool));

   var showExcludedParameter = showExcluded.HasValue ?
    new ObjectParameter("ShowExcluded", showExcluded) :
    new ObjectParameter("ShowExcluded", typeof(bool));

   // Returns a single-pass ObjectResult of appBusinessClassificationList_Result, which should be
   // enumerated once.
   return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<appBusinessClassificationList_Result>("GetBusinessClassificationList", customerUIDParameter, versionUIDParameter, userNameParameter, useMyExclusionsParameter, showDeletedParameter, showExcludedParameter);
  }
  
  /// <summary>
  /// Reads tag rows through the GetBusinessTagList function import, using the shared Get parameter
  /// pattern.
  /// </summary>
  public virtual ObjectResult<appBusinessTagList_Result> GetBusinessTagList(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> useMyExclusions, Nullable<bool> showDeleted, Nullable<bool> showExcluded)
  {
   var customerUIDParameter = customerUID.HasValue ?
    new ObjectParameter("CustomerUID", customerUID) :
    new ObjectParameter("CustomerUID", typeof(System.Guid));

   var versionUIDParameter = versionUID.HasValue ?
    new ObjectParameter("VersionUID", versionUID) :
    new ObjectParameter("VersionUID", typeof(System.Guid));

   var userNameParameter = userName != null ?
    new ObjectParameter("UserName", userName) :
    new ObjectParameter("UserName", typeof(string));

   var useMyExclusionsParameter = useMyExclusions.HasValue ?
    new ObjectParameter("UseMyExclusions", useMyExclusions) :
    new ObjectParameter("UseMyExclusions", typeof(bool));

   var showDeletedParameter = showDeleted.HasValue ?
    new ObjectParameter("ShowDeleted", showDeleted) :
    new ObjectParameter("ShowDeleted", typeof(bool));

   var showExcludedParameter = showExcluded.HasValue ?
    new ObjectParameter("ShowExcluded", showExcluded) :
    new ObjectParameter("ShowExcluded", typeof(bool));

   // Returns appBusinessTagList_Result rows from GetBusinessTagList as a single-pass ObjectResult.
   return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<appBusinessTagList_Result>("GetBusinessTagList", customerUIDParameter, versionUIDParameter, userNameParameter, useMyExclusionsParameter, showDeletedParameter, showExcludedParameter);
  }
  
  /// <summary>
  /// Reads type rows through the GetBusinessTypeList function import. Null filter flags are passed
  /// as typed NULL values, not as false.
  /// </summary>
  public virtual ObjectResult<appBusinessTypeList_Result> GetBusinessTypeList(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> useMyExclusions, Nullable<bool> showDeleted, Nullable<bool> showExcluded)
  {
   var customerUIDParameter = customerUID.HasValue ?
    new ObjectParameter("CustomerUID", customerUID) :
    new ObjectParameter("CustomerUID", typeof(System.Guid));

   var versionUIDParameter = versionUID.HasValue ?
    new ObjectParameter("VersionUID", versionUID) :
    new ObjectParameter("VersionUID", typeof(System.Guid));

   var userNameParameter = userName != null ?
    new ObjectParameter("UserName", userName) :
    new ObjectParameter("UserName", typeof(string));

   var useMyExclusionsParameter = useMyExclusions.HasValue ?
    new ObjectParameter("UseMyExclusions", useMyExclusions) :
    new ObjectParameter("UseMyExclusions", typeof(bool));

   var showDeletedParameter = showDeleted.HasValue ?
    new ObjectParameter("ShowDeleted", showDeleted) :
    new ObjectParameter("ShowDeleted", typeof(bool));

   var showExcludedParameter = showExcluded.HasValue ?
    new ObjectParameter("ShowExcluded", showExcluded) :
    new ObjectParameter("ShowExcluded", typeof(bool));

   // Returns appBusinessTypeList_Result rows from GetBusinessTypeList as a single-pass
   // ObjectResult.
   return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<appBusinessTypeList_Result>("GetBusinessTypeList", customerUIDParameter, versionUIDParameter, userNameParameter, useMyExclusionsParameter, showDeletedParameter, showExcludedParameter);
  }
  
  /// <summary>
  /// Sends a change set to the SetBusinessAttributes function import, pairing by name with
  /// GetBusinessAttributeList but taking string identifiers.
  /// </summary>
  public virtual int SetBusinessAttributes(string customerUID, string versionName, string changeSet, string userName, Nullable<bool> isUserMode)
  {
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

   var isUserModeParameter = isUserMode.HasValue ?
    new ObjectParameter("IsUserMode", isUserMode) :
    new ObjectParameter("IsUserMode", typeof(bool));

   // Returns the count reported by SetBusinessAttributes.
   return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetBusinessAttributes", customerUIDParameter, versionNameParameter, changeSetParameter, userNameParameter, isUserModeParameter);
  }
  
  /// <summary>
  /// Sends a change set to the SetBusinessClassifications function import using the shared Set
  /// parameter pattern.
  /// </summary>
  public virtual int SetBusinessClassifications(string customerUID, string versionName, string changeSet, string userName, Nullable<bool> isUserMode)
  {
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

   var isUserModeParameter = isUserMode.HasValue ?
    new ObjectParameter("IsUserMode", isUserMode) :
    new ObjectParameter("IsUserMode", typeof(bool));

   // Returns the count reported by SetBusinessClassifications.
   return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetBusinessClassifications", customerUIDParameter, versionNameParameter, changeSetParameter, userNameParameter, isUserModeParameter);
  }
  
  /// <summary>
  /// Sends a change set to the SetBusinessTags function import using the shared Set parameter
  /// pattern.
  /// </summary>
  public virtual int SetBusinessTags(string customerUID, string versionName, string changeSet, string userName, Nullable<bool> isUserMode)
  {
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

   var isUserModeParameter = isUserMode.HasValue ?
    new ObjectParameter("IsUserMode", isUserMode) :
    new ObjectParameter("IsUserMode", typeof(bool));

   // Returns the count reported by SetBusinessTags. As with the other Set calls, any error raised
   // by the database surfaces here as an exception from ExecuteFunction.
   return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetBusinessTags", customerUIDParameter, versionNameParameter, changeSetParameter, userNameParameter, isUserModeParameter);
  }
 }
}
