/*
 * Holds the workbook's metadata connection and view settings as one shared, lazily created
 * instance, for both code and data-bound UI. LoadSettings fills the backing fields in three
 * layers: built-in defaults, then a JSON settings file in the workbook's folder (skipped when
 * metadata is locked), then values saved in the workbook itself, which win. It writes fields
 * directly, so loading raises no events and writes nothing back. After that, each property setter
 * saves a changed value to the workbook right away and raises change events. Get and Set reach the
 * same properties by name, and GetConnectionString builds a SQL Server connection string from the
 * current values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Web.Script.Serialization;
using Microsoft.Data.SqlClient;
using Microsoft.Office.Interop.Excel;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Languages.Biml;
using Ixvatro.Windows.Controls.Biml.MetadataConnection;

namespace BimlFlexExcel.Managers
{
    /// <summary>
    /// Implements INotifyPropertyChanged for UI bindings and also raises its own SettingChanged
    /// event. Some settings raise only SettingChanged, not PropertyChanged.
    /// </summary>
    public class SettingsManager : INotifyPropertyChanged, IMetadataConnectionSettingsProvider
    {
        /// <summary>
        /// Created on first read of Instance and then reused for the life of the add-in.
        /// </summary>
        private static SettingsManager _cachedSettingsManager = null;
        /// <summary>
        /// The persistence keys below spell this prefix out in full rather than building them from
        /// this constant.
        /// </summary>
        public const string SettingsPrefix = "MetadataSettings_";

        /// <summary>
        /// The constructor is private, so this property is the only way to get an instance, and
        /// every caller shares the same settings.
        /// </summary>
        public static SettingsManager Instance
        {
            get
            {
                return _cachedSettingsManager ?? (_cachedSettingsManager = new SettingsManager());
            }
        }

        private SettingsManager()
        {
        }

        /// <summary>
        /// Always returns null.
        /// </summary>
        public string GetFilePath()
        {
            return null;
        }

        /// <summary>
        /// True when no bundle file is loaded, or when the first bundle file's feature mode is
        /// Production or Enterprise. While true, LoadSettings ignores the workbook-folder settings
        /// file and uses only defaults and values saved in the workbook.
        /// </summary>
        public bool IsMetadataLocked
        {
            get
            {
                // Only the first bundle file is checked; any others don't affect the result.
                var bundleFile = BimlEngine.Instance.AstEngine.BimlFileManager.BundleFiles.FirstOrDefault();

                var result = bundleFile == null || (bundleFile.BundleFeatureMode == Ixvatro.Utility.LicenseKeys.BundleFeatureMode.Production || bundleFile.BundleFeatureMode == Ixvatro.Utility.LicenseKeys.BundleFeatureMode.Enterprise);
                return result;
            }
        }

        private string _cachedSchemas;
        /// <summary>
        /// Saved to the workbook's custom XML rather than a document property. It raises
        /// SettingChanged but not PropertyChanged, so bindings aren't told when it changes.
        /// </summary>
        public string CachedSchemas
        {
            get
            {
                return _cachedSchemas;
            }

            set
            {
                // Assigning the current value does nothing: no write and no events. The same check
                // guards every setter below.
                if (_cachedSchemas != value)
                {
                    _cachedSchemas = value;
                    Utilities.SetCustomXml("MetadataSettings_CachedSchemas", value);
                    OnSettingChanged("CachedSchemas");
                }
            }
        }

        private string _changedUids;
        public string ChangedUids
        {
            get
            {
                return _changedUids;
            }

            set
            {
                if (_changedUids != value)
                {
                    _changedUids = value;
                    Utilities.SetCustomXml("MetadataSettings_ChangedUids", value);
                    OnSettingChanged("ChangedUids");
                }
            }
        }

        private string _bundlePath;
        /// <summary>
        /// Saved as a document property. Like CachedSchemas, it raises only SettingChanged.
        /// </summary>
        public string BundlePath
        {
            get
            {
                return _bundlePath;
            }

            set
            {
                if (_bundlePath != value)
                {
                    _bundlePath = value;
                    Utilities.SetDocumentProperty("MetadataSettings_BundlePath", value);
                    OnSettingChanged("BundlePath");
                }
            }
        }
        
        private string _authentication;
        /// <summary>
        /// Holds the name of an AadAuthentication member, for example "WindowsAuthentication".
        /// GetConnectionString compares against these exact names, and any other text adds no
        /// authentication keys.
        /// </summary>
        public string Authentication
        {
            get
            {
                return _authentication;
            }

            set
            {
                if (_authentication != value)
                {
                    // Every notifying setter keeps this order: store the field, save it to the
                    // workbook, then raise PropertyChanged and SettingChanged. Handlers therefore
                    // see the new value and the saved copy already in place.
                    _authentication = value;
                    Utilities.SetDocumentProperty("MetadataSettings_Authentication", value);
                    OnPropertyChanged();
                    OnSettingChanged("Authentication");
                }
            }
        }

        private string _server;
        public string Server
        {
            get
            {
                return _server;
            }

            set
            {
                if (_server != value)
                {
                    _server = value;
                    Utilities.SetDocumentProperty("MetadataSettings_Server", value);
                    OnPropertyChanged();
                    OnSettingChanged("Server");
                }
            }
        }

        private string _database;
        public string Database
        {
            get
            {
                return _database;
            }

            set
            {
                if (_database != value)
                {
                    _database = value;
                    Utilities.SetDocumentProperty("MetadataSettings_Database", value);
                    OnPropertyChanged();
                    OnSettingChanged("Database");
                }
            }
        }

        private string _provider;
        public string Provider
        {
            get
            {
                return _provider;
            }

            set
            {
                if (_provider != value)
                {
                    _provider = value;
                    Utilities.SetDocumentProperty("MetadataSettings_Provider", value);
                    OnPropertyChanged();
                    OnSettingChanged("Provider");
                }
            }
        }

        private string _userId;
        public string UserId
        {
            get
            {
                return _userId;
            }

            set
            {
                if (_userId != value)
                {
                    _userId = value;
                    Utilities.SetDocumentProperty("MetadataSettings_UserId", value);
                    OnPropertyChanged();
                    OnSettingChanged("UserId");
                }
            }
        }

        private string _password;
        /// <summary>
        /// The value in memory is always kept, but the saved copy depends on RememberPassword.
        /// </summary>
        public string Password
        {
            get
            {
                return _password;
            }

            set
            {
                if (_password != value)
                {
                    _password = value;
                    // When RememberPassword is false, an empty string is saved instead. For
                    // example, setting "pw" with remembering off keeps "pw" in memory, while the
                    // document property holds "".
                    Utilities.SetDocumentProperty("MetadataSettings_Password", _rememberPassword ? _password : string.Empty);
                    OnPropertyChanged();
                    OnSettingChanged("Password");
                }
            }
        }

        private bool _rememberPassword;
        /// <summary>
        /// Toggling this also rewrites the saved password, so the stored copy follows the flag and
        /// not only later password edits.
        /// </summary>
        public bool RememberPassword
        {
            get
            {
                return _rememberPassword;
            }

            set
            {
                if (_rememberPassword != value)
                {
                    // The field is updated before the password is rewritten on the next lines, so
                    // the write uses the new flag. Turning it off blanks the stored password;
                    // turning it on stores the current Password.
                    _rememberPassword = value;
                    Utilities.SetDocumentProperty("MetadataSettings_RememberPassword", value);
                    Utilities.SetDocumentProperty("MetadataSettings_Password", _rememberPassword ? Password : string.Empty);
                    OnPropertyChanged();
                    OnSettingChanged("RememberPassword");
                }
            }
        }

        private string _customerName;
        public string CustomerName
        {
            get
            {
                return _customerName;
            }

            set
            {
                if (_customerName != value)
                {
                    _customerName = value;
                    Utilities.SetDocumentProperty("MetadataSettings_CustomerName", value);
                    OnPropertyChanged();
                    OnSettingChanged("CustomerName");
                }
            }
        }

        private string _customerUid;
        /// <summary>
        /// Saved under the key "MetadataSettings_CustomerUID", and the settings file uses
        /// "CustomerUID". Both differ in case from the property name.
        /// </summary>
        public string CustomerUid
        {
            get
            {
                return _customerUid;
            }

            set
            {
                if (_customerUid != value)
                {
                    _customerUid = value;
                    Utilities.SetDocumentProperty("MetadataSettings_CustomerUID", value);
                    OnPropertyChanged();
                    OnSettingChanged("CustomerUid");
                }
            }
        }

        private string _version;
        /// <summary>
        /// Saved under "MetadataSettings_VersionName", not "MetadataSettings_Version".
        /// </summary>
        public string Version
        {
            get
            {
                return _version;
            }

            set
            {
                if (_version != value)
                {
                    _version = value;
                    Utilities.SetDocumentProperty("MetadataSettings_VersionName", value);
                    OnPropertyChanged();
                    OnSettingChanged("Version");
                }
            }
        }

        private bool _isUserConnectionMode;
        public bool IsUserConnectionMode
        {
            get
            {
                return _isUserConnectionMode;
            }

            set
            {
                if (_isUserConnectionMode != value)
                {
                    _isUserConnectionMode = value;
                    Utilities.SetDocumentProperty("MetadataSettings_IsUserConnectionMode", value);
                    OnPropertyChanged();
                    OnSettingChanged("IsUserConnectionMode");
                }
            }
        }

        private bool _isUserMode;
        public bool IsUserMode
        {
            get
            {
                return _isUserMode;
            }

            set
            {
                if (_isUserMode != value)
                {
                    _isUserMode = value;
                    Utilities.SetDocumentProperty("MetadataSettings_IsUserMode", value);
                    OnPropertyChanged();
                    OnSettingChanged("IsUserMode");
                }
            }
        }

        private bool _isQuickParse;
        public bool IsQuickParse
        {
            get
            {
                return _isQuickParse;
            }

            set
            {
                if (_isQuickParse != value)
                {
                    _isQuickParse = value;
                    Utilities.SetDocumentProperty("MetadataSettings_IsQuickParse", value);
                    OnPropertyChanged();
                    OnSettingChanged("IsQuickParse");
                }
            }
        }

        private bool _showDeleted;
        public bool ShowDeleted
        {
            get
            {
                return _showDeleted;
            }

            set
            {
                if (_showDeleted != value)
                {
                    _showDeleted = value;
                    Utilities.SetDocumentProperty("MetadataSettings_ShowDeleted", value);
                    OnPropertyChanged();
                    OnSettingChanged("ShowDeleted");
                }
            }
        }

        private bool _showExcluded;
        public bool ShowExcluded
        {
            get
            {
                return _showExcluded;
            }

            set
            {
                if (_showExcluded != value)
                {
                    _showExcluded = value;
                    Utilities.SetDocumentProperty("MetadataSettings_ShowExcluded", value);
                    OnPropertyChanged();
                    OnSettingChanged("ShowExcluded");
                }
            }
        }

        private string _newCustomer;
        /// <summary>
        /// Kept in memory only. It isn't saved, isn't read by LoadSettings and raises no events.
        /// </summary>
        public string NewCustomer
        {
            get
            {
                return _newCustomer;
            }

            set
            {
                if (_newCustomer != value)
                {
                    _newCustomer = value;
                }
            }
        }

        /// <summary>
        /// Maps a setting name to its property's current value, with bools boxed. Names must match
        /// exactly, including case.
        /// </summary>
        public object Get(string settingName)
        {
            switch (settingName)
            {
                case "Authentication":
                    return Authentication;
                // The key is "CachedSchema" (singular), while the property is CachedSchemas. Set
                // uses the same key.
                case "CachedSchema":
                    return CachedSchemas;
                case "ChangedUids":
                    return ChangedUids;
                case "BundlePath":
                    return BundlePath;
                case "Server":
                    return Server;
                case "Database":
                    return Database;
                case "Provider":
                    return Provider;
                case "UserId":
                    return UserId;
                case "Password":
                    return Password;
                case "RememberPassword":
                    return RememberPassword;
                case "CustomerName":
                    return CustomerName;
                case "CustomerUid":
                    return CustomerUid;
                case "Version":
                    return Version;
                case "IsUserConnectionMode":
                    return IsUserConnectionMode;
                case "IsUserMode":
                    return IsUserMode;
                case "IsQuickParse":
                    return IsQuickParse;
                case "ShowDeleted":
                    return ShowDeleted;
                case "ShowExcluded":
                    return ShowExcluded;
                case "NewCustomer":
                    return NewCustomer;
                default:
                    // Any name not listed throws ArgumentException, with the requested name given
                    // as the parameter name.
                    throw new ArgumentException("Unrecognized settingName", settingName);
            }
        }

        /// <summary>
        /// Assigns through the property setters, so a changed value is saved and raises events just
        /// as a direct assignment would.
        /// </summary>
        public void Set(string settingName, object value)
        {
            switch (settingName)
            {
                case "CachedSchema":
                    // The casts are strict. A non-string value for a string setting throws
                    // InvalidCastException, and null for a bool setting throws
                    // NullReferenceException on unboxing.
                    CachedSchemas = (string)value;
                    break;
                case "ChangedUids":
                    ChangedUids = (string)value;
                    break;
                case "BundlePath":
                    BundlePath = (string)value;
                    break;
                case "Server":
                    Server = (string)value;
                    break;
                case "Database":
                    Database = (string)value;
                    break;
                case "Provider":
                    Provider = (string)value;
                    break;
                case "Authentication":
                    // Uses ToString so an enum value can be passed;
                    // AadAuthentication.WindowsAuthentication is stored as
                    // "WindowsAuthentication". A null value throws here.
                    Authentication = value.ToString();
                    break;
                case "UserId":
                    UserId = (string)value;
                    break;
                case "Password":
                    Password = (string)value;
                    break;
                case "RememberPassword":
                    RememberPassword = (bool)value;
                    break;
                case "CustomerName":
                    CustomerName = (string)value;
                    break;
                case "CustomerUid":
                    CustomerUid = (string)value;
                    break;
                case "Version":
                    Version = (string)value;
                    break;
                case "IsUserConnectionMode":
                    IsUserConnectionMode = (bool)value;
                    break;
                case "IsUserMode":
                    IsUserMode = (bool)value;
                    break;
                case "IsQuickParse":
                    IsQuickParse = (bool)value;
                    break;
                case "ShowDeleted":
                    ShowDeleted = (bool)value;
                    break;
                case "ShowExcluded":
                    ShowExcluded = (bool)value;
                    break;
                case "NewCustomer":
                    NewCustomer = (string)value;

                    break;
                default:
                    throw new ArgumentException("Unrecognized settingName", settingName);
            }
        }

        /// <summary>
        /// Raised for every saved setting, carrying the setting's name. It uses the same event-args
        /// type as PropertyChanged.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> SettingChanged;

        private void OnSettingChanged(string settingName)
        {
            if (SettingChanged != null)
            {
                SettingChanged(this, new PropertyChangedEventArgs(settingName));
            }
        }

        /// <summary>
        /// Fills every backing field without going through the setters. This avoids rewriting the
        /// values it has just read and raising a change event for each one.
        /// </summary>
        public void LoadSettings()
        {
            // These two come only from the workbook's custom XML, with an empty string when
            // absent. The settings file isn't consulted for them.
            _cachedSchemas = Utilities.GetCustomXml("MetadataSettings_CachedSchemas", string.Empty);
            _changedUids = Utilities.GetCustomXml("MetadataSettings_ChangedUids", string.Empty);
            
            // The settings file is looked for in the folder of the open workbook, not the add-in's
            // folder.
            var path = Globals.ThisWorkbook.Path;
            var assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The default bundle is the BimlFlex.bimlb file beside the running add-in assembly.
            // Only a saved document property overrides it.
            var bundlePath = Path.Combine(assemblyPath, "BimlFlex.bimlb");
            // The defaults below are the bottom layer, used when neither the settings file nor the
            // workbook provides a value.
            var authentication = AadAuthentication.WindowsAuthentication.ToString();
            var server = ".";
            var database = "BimlFlex";
            var provider = "SQLNCLI11";
            var userId = string.Empty;
            var password = string.Empty;
            var rememberPassword = true;
            var isUserMode = false;
            var isUserConnectionMode = false;
            var showDeleted = false;
            var showExcluded = false;
            var version = "Version 1";
            var customerUid = "00000000-0000-0000-0000-000000000001"; 

            if (!IsMetadataLocked)
            {
                // Only an exact file name in that folder is used. If the file is absent, the
                // defaults stand unchanged.
                var settingsFile = Path.Combine(path, "BimlFlex.bimlb.settings");

                if (File.Exists(settingsFile))
                {
                    var javaScriptSerializer = new JavaScriptSerializer();
                    var json = File.ReadAllText(settingsFile);
                    // The file must be a JSON array of objects with Name and Value. A malformed
                    // file makes Deserialize throw, and LoadSettings stops before any field is
                    // assigned.
                    var settings = javaScriptSerializer.Deserialize<List<JsonSetting>>(json);

                    // Each helper overwrites its local only when a matching Name exists. For
                    // example, a file entry {"Name":"Server","Value":"srv1"} turns "." into
                    // "srv1", which a saved MetadataSettings_Server property can still override.
                    SetStringSetting(settings, "Server", ref server);
                    SetStringSetting(settings, "Database", ref database);
                    SetStringSetting(settings, "Provider", ref provider);
                    SetStringSetting(settings, "Authentication", ref authentication);
                    SetStringSetting(settings, "UserId", ref userId);
                    SetStringSetting(settings, "Password", ref password);
                    SetBoolSetting(settings, "RememberPassword", ref rememberPassword);
                    SetBoolSetting(settings, "IsUserConnectionMode", ref isUserConnectionMode);
                    SetBoolSetting(settings, "IsUserMode", ref isUserMode);
                    SetBoolSetting(settings, "ShowDeleted", ref showDeleted);
                    SetBoolSetting(settings, "ShowExcluded", ref showExcluded);
                    SetStringSetting(settings, "Version", ref version);
                    // The file key is "CustomerUID", matching the document property key rather
                    // than the property name.
                    SetStringSetting(settings, "CustomerUID", ref customerUid);
                }
            }

            ///
            /// Get settings saved in the Document (if any), and override the defaults above.
            /// 
            _server = Utilities.GetDocumentProperty("MetadataSettings_Server", server);
            // Each call uses the value produced by the defaults and the settings file as its
            // fallback, so a saved document property replaces it.
            _database = Utilities.GetDocumentProperty("MetadataSettings_Database", database);
            _provider = Utilities.GetDocumentProperty("MetadataSettings_Provider", provider);
            _authentication = Utilities.GetDocumentProperty("MetadataSettings_Authentication", authentication);
            _userId = Utilities.GetDocumentProperty("MetadataSettings_UserId", userId);
            _password = Utilities.GetDocumentProperty("MetadataSettings_Password", password);
            // The bool settings use the same lookup with a bool fallback, for example
            // rememberPassword, which defaults to true.
            _rememberPassword = Utilities.GetDocumentProperty("MetadataSettings_RememberPassword", rememberPassword);
            _isUserMode = Utilities.GetDocumentProperty("MetadataSettings_IsUserMode", isUserMode);
            _isUserConnectionMode = Utilities.GetDocumentProperty("MetadataSettings_IsUserConnectionMode", isUserConnectionMode);
            _showDeleted = Utilities.GetDocumentProperty("MetadataSettings_ShowDeleted", showDeleted);
            _showExcluded = Utilities.GetDocumentProperty("MetadataSettings_ShowExcluded", showExcluded);
            _version = Utilities.GetDocumentProperty("MetadataSettings_VersionName", version);
            _customerUid = Utilities.GetDocumentProperty("MetadataSettings_CustomerUID", customerUid);
            // CustomerName has no default or file layer. Its fallback is the field's current
            // value, which is null on the first load.
            _customerName = Utilities.GetDocumentProperty("MetadataSettings_CustomerName", _customerName);
            _bundlePath = Utilities.GetDocumentProperty("MetadataSettings_BundlePath", bundlePath);
        }

        /// <summary>
        /// Uses the first entry whose Name equals settingName with case-sensitive comparison. Later
        /// duplicates are ignored, and a missing entry leaves target as it was.
        /// </summary>
        private void SetStringSetting(List<JsonSetting> settings, string settingName, ref string target)
        {
            var setting = settings.FirstOrDefault(i => i.Name == settingName);
            if (setting != null)
            {
                // An explicit null in the file sets the target to null. Non-string JSON values are
                // converted with ToString, so a number 5 becomes "5".
                target = setting.Value == null ? null : setting.Value.ToString();
            }
        }

        /// <summary>
        /// Accepts either a JSON boolean or a string that bool.TryParse understands, such as "true"
        /// or "False". Anything else, including null or a number, leaves target unchanged.
        /// </summary>
        private void SetBoolSetting(List<JsonSetting> settings, string settingName, ref bool target)
        {
            var setting = settings.FirstOrDefault(i => i.Name == settingName);
            if (setting != null)
            {
                if (setting.Value is bool)
                {
                    target = (bool)setting.Value;
                }
                else
                {
                    // This branch is reached when the value isn't a bool. The as-cast yields null
                    // for non-strings, so those are skipped.
                    var stringValue = setting.Value as string;
                    if (stringValue != null)
                    {
                        bool stringToBoolValue;
                        if (bool.TryParse(stringValue, out stringToBoolValue))
                        {
                            target = stringToBoolValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the string from the shared instance's current values. With stripDatabase true it
        /// leaves out Initial Catalog, so the connection opens the login's default database.
        /// </summary>
        public string GetConnectionString(bool stripDatabase = false)
        {
            // Reads through Instance, which is the same object as this because the constructor is
            // private.
            var sm = Instance;

            var connectionStringBuilder = new SqlConnectionStringBuilder
            {
                DataSource = sm.Server,
            };

            if (!stripDatabase)
            {
                connectionStringBuilder["Initial Catalog"] = sm.Database;
            }

            // ReSharper disable PossibleNullReferenceException
            switch (sm.Authentication)
            {
                // Each case sets only the keys its mode needs. Windows uses integrated security
                // with no user. The AAD password and SQL Server modes add User ID, and a Password
                // only when RememberPassword is true. AAD integrated adds no user, and AAD
                // multi-factor adds User ID with the interactive mode.
                case "WindowsAuthentication":
                    connectionStringBuilder["Integrated Security"] = "SSPI";
                    break;
                case "AadPasswordAuthentication":
                    connectionStringBuilder["Authentication"] = "Active Directory Password";
                    connectionStringBuilder["User ID"] = sm.UserId;

                    // If the password isn't remembered, the string has no Password key, even when
                    // Password holds a value in memory.
                    if (sm.RememberPassword)
                    {
                        connectionStringBuilder["Password"] = sm.Password;
                    }

                    break;
                case "AadIntegratedAuthentication":
                    connectionStringBuilder["Authentication"] = "Active Directory Integrated";
                    break;
                case "AadMultiFactorAuthentication":
                    connectionStringBuilder["Authentication"] = "Active Directory Interactive";
                    connectionStringBuilder["User ID"] = sm.UserId;
                    break;
                case "SqlServerAuthentication":
                    connectionStringBuilder["User ID"] = sm.UserId;

                    if (sm.RememberPassword)
                    {
                        connectionStringBuilder["Password"] = sm.Password;
                    }

                    break;
            }
            // ReSharper restore PossibleNullReferenceException

            return connectionStringBuilder.ConnectionString;
        }

        /// <summary>
        /// The shape of one entry in the JSON settings file. Only Name and Value are read by the
        /// helpers above.
        /// </summary>
        private class JsonSetting
        {
            public string Namespace
            {
                get;
                set;
            }

            public string Name
            {
                get;
                set;
            }

            /// <summary>
            /// Typed as object so JavaScriptSerializer can supply a bool, string, number or null.
            /// The helpers above handle each case.
            /// </summary>
            public object Value
            {
                get;
                set;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so each setter raises
        /// PropertyChanged with its own name without passing it.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
