using System.Windows.Media;

using BimlFlexExcel.Managers;

using Ixvatro.Windows.Controls.Dialogs;

namespace BimlFlexExcel.Dialogs
{
    /// <summary>The connection check and messages that the dialogs share.</summary>
    internal static class DialogHelper
    {
        /// <summary>Copies the settings' connection string into BindData when there is one.</summary>
        public static bool IsConnectionConfigured()
        {
            var connectionString = SettingsManager.Instance.GetConnectionString(false);
            if (string.IsNullOrEmpty(connectionString))
            {
                return false;
            }

            BindData.ConnectionString = connectionString;
            return true;
        }

        public static void ShowConnectionError()
        {
            ShowMessage("An error was encountered while attempting to create a connection string for your metadata database. Please click the Metadata Connection button in the BimlFlex ribbon to configure your connection information.", "Error Connecting");
        }

        /// <summary>Closes the dialog (kept apart so that a view model runs without loading WPF).</summary>
        public static void Close(object dialog)
        {
            ((ModernDialog)dialog).Close();
        }

        public static void ShowMessage(string message, string title)
        {
            var dialog = new ModernConfirmationDialog(message, title, false, null, null, "OK", ConfirmationDialogButton.OK)
            {
                TitleImage = (ImageSource)System.Windows.Application.Current.FindResource("icon32_BimlFlex"),
            };

            dialog.ShowDialog();
        }
    }
}
