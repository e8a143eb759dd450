/*
 * Sets a view model, handed this dialog, as data context before InitializeComponent, so the XAML
 * bindings find it at once.
 */
using Ixvatro.Windows.Controls.Dialogs;

namespace BimlFlexExcel.Dialogs
{
    /// <summary>
    /// Interaction logic for CaptureMetadataSnapshotDialog.xaml
    /// </summary>
    public partial class CaptureMetadataSnapshotDialog : ModernDialog
    {
        public CaptureMetadataSnapshotDialog()
        {
            DataContext = new CaptureMetadataSnapshotViewModel(this);
            InitializeComponent();
        }
    }
}
