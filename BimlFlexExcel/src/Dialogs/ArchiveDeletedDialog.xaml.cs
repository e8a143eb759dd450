/*
 * Sets a view model, handed this dialog, as data context before InitializeComponent, so the XAML
 * bindings find it.
 */
using Ixvatro.Windows.Controls.Dialogs;

namespace BimlFlexExcel.Dialogs
{
    /// <summary>
    /// Interaction logic for ArchiveDeletedDialog.xaml
    /// </summary>
    public partial class ArchiveDeletedDialog : ModernDialog
    {
        public ArchiveDeletedDialog()
        {
            DataContext = new ArchiveDeletedViewModel(this);
            InitializeComponent();
        }
    }
}
