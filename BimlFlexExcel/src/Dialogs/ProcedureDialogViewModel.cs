using System;
using System.Collections.Generic;

using Ixvatro.Windows.Controls.ViewModel;

namespace BimlFlexExcel.Dialogs
{
    /// <summary>
    /// Base of the dialogs whose button runs one procedure of the metadata database: the
    /// connection check, the call, the error message and closing the dialog after success.
    /// </summary>
    public abstract class ProcedureDialogViewModel : ViewModelBase
    {
        private readonly object _dialog;

        /// <summary>
        /// The dialog showing the view model (null when run without one). It is taken as object:
        /// a WPF type here would need WPF to load the view model, so it could not run without a
        /// window.
        /// </summary>
        protected ProcedureDialogViewModel(object dialog)
        {
            _dialog = dialog;
        }

        /// <summary>
        /// Runs the procedure in a transaction, then <paramref name="after"/>, then closes the
        /// dialog. Without a connection, or when either fails, a message is shown, the dialog
        /// stays open and false is returned.
        /// </summary>
        internal bool RunProcedure(string procedureName, Dictionary<string, object> parameters, string failedTo, string errorTitle, Action after = null)
        {
            if (!DialogHelper.IsConnectionConfigured())
            {
                DialogHelper.ShowConnectionError();
                return false;
            }

            try
            {
                BindData.ExecuteStoredProcedure(procedureName, parameters, true, false);
                after?.Invoke();
            }
            catch (Exception)
            {
                DialogHelper.ShowMessage("An error was encountered while attempting to " + failedTo + ". This usually means that you lack permissions to execute the " + procedureName.Replace("[", "").Replace("]", "") + " stored procedure in the metadata database.", errorTitle);
                return false;
            }

            if (_dialog != null)
            {
                DialogHelper.Close(_dialog);
            }

            return true;
        }
    }
}
