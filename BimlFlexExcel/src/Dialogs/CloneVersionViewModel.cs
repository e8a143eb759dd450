/*
 * Backs the clone version dialog. Source and target start from the current connection settings,
 * and the customer list is read once when the dialog is built. The Clone command checks the new
 * version name first, then hands all four values to the base class's RunProcedure together with
 * the procedure name and its error texts.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

using BimlFlexExcel.Managers;
using BimlFlexExcel.TaskPanes;

using Ixvatro.Windows.Controls.Command;

namespace BimlFlexExcel.Dialogs
{
    /// <summary>
    /// View model for the clone version dialog: copies a customer's version to a new version name,
    /// possibly of another customer, through [wcf].[SetCloneVersion].
    /// </summary>
    public class CloneVersionViewModel : ProcedureDialogViewModel
    {
        /// <summary>
        /// Source and target customer both start as the current customer, and the source version as
        /// the current version, so a clone within the same customer needs only a new target name. A
        /// null customer list becomes an empty one, so Customers is never null.
        /// </summary>
        public CloneVersionViewModel(object dialog)
            : base(dialog)
        {
            Clone = new DelegateCommand(OnClone);
            SourceCustomerUID = SettingsManager.Instance.CustomerUid;
            SourceVersionName = SettingsManager.Instance.Version;
            TargetCustomerUID = SettingsManager.Instance.CustomerUid;

            // The customers offered as source and target: upper-case UID (as the settings hold it)
            // and name.
            Customers = (MetadataConnectionInfoViewModel.GetCustomerList(SettingsManager.Instance, SettingsManager.Instance.GetConnectionString(false), false)
                ?? Enumerable.Empty<MetadataConnectionInfoViewModel.CustomerObject>())
                .Select(i => new KeyValuePair<string, string>(i.CustomerGuid.ToString().ToUpperInvariant(), i.CustomerName)).ToList();
        }

        public List<KeyValuePair<string, string>> Customers { get; private set; }

        public string SourceCustomerUID { get; set; }

        public string SourceVersionName { get; set; }

        public string TargetCustomerUID { get; set; }

        public string TargetVersionName { get; set; }

        public ICommand Clone { get; private set; }

        /// <summary>
        /// An empty or whitespace target name shows a message and returns before any procedure is
        /// called. The other three values are sent as they stand, and FromDatabase is always null.
        /// </summary>
        internal void OnClone()
        {
            if (string.IsNullOrWhiteSpace(TargetVersionName))
            {
                DialogHelper.ShowMessage("Please enter a name for the new version.", "Clone Version");
                return;
            }

            var parameters = new Dictionary<string, object>
            {
                { "FromCustomerUID", SourceCustomerUID },
                { "FromVersion", SourceVersionName },
                { "ToVersion", TargetVersionName },
                { "ToCustomerUID", TargetCustomerUID },
                { "FromDatabase", null },
            };

            RunProcedure("[wcf].[SetCloneVersion]", parameters, "clone a metadata version", "Error Cloning Version");
        }
    }
}
