/*
 * Dialog code-behind that makes a RollbackMetadataSnapshotViewModel, holding this dialog, its data
 * context before InitializeComponent, so the XAML bindings find it when they are built.
 */
using Ixvatro.Windows.Controls.Dialogs;

namespace BimlFlexExcel.Dialogs
{
    /// <summary>
    /// Interaction logic for RollbackMetadataSnapshotDialog.xaml
    /// </summary>
    public partial class RollbackMetadataSnapshotDialog : ModernDialog
    {
        public RollbackMetadataSnapshotDialog()
        {
            DataContext = new RollbackMetadataSnapshotViewModel(this);
            InitializeComponent();
        }
    }
}
