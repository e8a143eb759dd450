using System.Collections.Generic;
using System.Windows.Input;

using BimlFlexExcel.Managers;

using Ixvatro.Windows.Controls.Command;

namespace BimlFlexExcel.Dialogs
{
    /// <summary>
    /// View model for the apply data type mappings dialog. The mappings of the version are applied
    /// to the columns of one record source by [wcf].[SetApplyDataTypeMappings], and the Columns
    /// sheet is retrieved again.
    /// </summary>
    public class ApplyDataTypeMappingsViewModel : ProcedureDialogViewModel
    {
        private string _recordSource;
        private bool _override;

        public ApplyDataTypeMappingsViewModel(object dialog)
            : base(dialog)
        {
            Apply = new DelegateCommand(OnApply);

            // The wording and button label change when the Columns worksheet has unpublished
            // changes, which the retrieve after applying would overwrite.
            if (Globals.Columns.HasUnpublishedChanges)
            {
                Message = "This operation will apply DataType Mappings to the provided Record Source. Your pending changes to the Columns worksheet may be overwritten. Do you wish to proceed?";
                ButtonLabel = "Overwrite";
            }
            else
            {
                Message = "This operation will apply DataType Mappings to the provided Record Source.";
                ButtonLabel = "Apply";
            }
        }

        public string Message { get; private set; }

        public string ButtonLabel { get; private set; }

        public string RecordSource
        {
            get => _recordSource;
            set
            {
                if (_recordSource != value)
                {
                    _recordSource = value;
                    OnPropertyChanged(nameof(RecordSource));
                }
            }
        }

        public bool Override
        {
            get => _override;
            set
            {
                if (_override != value)
                {
                    _override = value;
                    OnPropertyChanged(nameof(Override));
                }
            }
        }

        public ICommand Apply { get; private set; }

        internal void OnApply()
        {
            var parameters = new Dictionary<string, object>
            {
                { "CustomerUID", SettingsManager.Instance.CustomerUid },
                { "VersionName", SettingsManager.Instance.Version },
                { "RecordSource", RecordSource },
                { "Override", Override },
                { "UserName", Utilities.GetUserName() },
                { "IsUserMode", SettingsManager.Instance.IsUserMode },
                { "ApplyDataTypeMapping", true },
                { "ApplySqlSourceExpression", false },
                { "ApplySsisDataflowExpression", false },
                { "ApplyColumnAlias", false },
                { "ApplyConvertSourceType", false },
            };

            // The Columns sheet is retrieved again, so it shows the mapped types.
            RunProcedure("[wcf].[SetApplyDataTypeMappings]", parameters, "apply data type mappings", "Error Applying Data Type Mappings",
                () => new Commands.RibbonCommands().RetriveFromServer(Globals.Columns));
        }
    }
}
