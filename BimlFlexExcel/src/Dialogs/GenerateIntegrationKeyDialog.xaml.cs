/*
 * Dialog code-behind that makes a GenerateIntegrationKeyViewModel, holding this dialog, its data
 * context before InitializeComponent, so the XAML bindings find it when built.
 */
using Ixvatro.Windows.Controls.Dialogs;

namespace BimlFlexExcel.Dialogs
{
    /// <summary>
    /// Interaction logic for GenerateIntegrationKeyDialog.xaml
    /// </summary>
    public partial class GenerateIntegrationKeyDialog : ModernDialog
    {
        public GenerateIntegrationKeyDialog()
        {
            DataContext = new GenerateIntegrationKeyViewModel(this);
            InitializeComponent();
        }
    }
}
