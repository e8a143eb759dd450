using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows.Input;

using BimlFlexExcel.Managers;

using Ixvatro.Windows.Controls.Command;
using Ixvatro.Windows.Controls.Dialogs;
using Ixvatro.Windows.Controls.ViewModel;

namespace BimlFlexExcel.Dialogs
{
    /// <summary>
    /// View model for the clone version dialog: copies a customer's version to a new version name,
    /// possibly of another customer, through [wcf].[SetCloneVersion].
    /// </summary>
    public class CloneVersionViewModel : ViewModelBase
    {
        private readonly CloneVersionDialog _cloneVersionDialog;

        public CloneVersionViewModel(CloneVersionDialog cloneVersionDialog)
        {
            _cloneVersionDialog = cloneVersionDialog;
            Clone = new DelegateCommand(OnClone);
            SourceCustomerUID = SettingsManager.Instance.CustomerUid;
            SourceVersionName = SettingsManager.Instance.Version;
            TargetCustomerUID = SettingsManager.Instance.CustomerUid;
        }

        public string SourceCustomerUID { get; set; }

        public string SourceVersionName { get; set; }

        public string TargetCustomerUID { get; set; }

        public string TargetVersionName { get; set; }

        public ICommand Clone { get; private set; }

        internal void OnClone()
        {
            if (string.IsNullOrWhiteSpace(TargetVersionName))
            {
                DialogHelper.ShowMessage("Please enter a name for the new version.", "Clone Version");
                return;
            }

            if (!DialogHelper.IsConnectionConfigured())
            {
                DialogHelper.ShowConnectionError();
                return;
            }

            try
            {
                var parameters = new Dictionary<string, object>
                {
                    { "FromCustomerUID", SourceCustomerUID },
                    { "FromVersion", SourceVersionName },
                    { "ToVersion", TargetVersionName },
                    { "ToCustomerUID", TargetCustomerUID },
                    { "FromDatabase", null },
                };

                BindData.ExecuteStoredProcedure("[wcf].[SetCloneVersion]", parameters, true, false);
                _cloneVersionDialog?.Close();
            }
            catch (Exception)
            {
                DialogHelper.ShowMessage("An error was encountered while attempting to clone a metadata version. This usually means that you lack permissions to execute the wcf.SetCloneVersion stored procedure in the metadata database.", "Error Cloning Version");
            }
        }
    }
}
