/*
 * Sets a view model, given this dialog, as the data context before InitializeComponent, so
 * bindings created from the XAML find it.
 */
using Ixvatro.Windows.Controls.Dialogs;

namespace BimlFlexExcel.Dialogs
{
    /// <summary>
    /// Interaction logic for ApplyDataTypeMappingsDialog.xaml
    /// </summary>
    public partial class ApplyDataTypeMappingsDialog : ModernDialog
    {
        public ApplyDataTypeMappingsDialog()
        {
            DataContext = new ApplyDataTypeMappingsViewModel(this);
            InitializeComponent();
        }
    }
}
