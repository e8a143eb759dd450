/*
 * Dialog code-behind that sets a CloneTargetViewModel, given this dialog, as data context before
 * InitializeComponent builds the XAML bindings.
 */
using Ixvatro.Windows.Controls.Dialogs;

namespace BimlFlexExcel.Dialogs
{
    /// <summary>
    /// Interaction logic for CloneTargetDialog.xaml
    /// </summary>
    public partial class CloneTargetDialog : ModernDialog
    {
        public CloneTargetDialog()
        {
            DataContext = new CloneTargetViewModel(this);
            InitializeComponent();
        }
    }
}
