/*
 * Code-behind for the clone-version dialog. It sets a CloneVersionViewModel, given this dialog, as
 * the DataContext before InitializeComponent, so bindings resolve against it from the start.
 */
using System.Windows;
using System.Windows.Controls;
using Ixvatro.Windows.Controls;
using Ixvatro.Windows.Controls.Dialogs;

namespace BimlFlexExcel.Dialogs
{
    /// <summary>
    /// Interaction logic for CloneVersionDialog.xaml
    /// </summary>
    public partial class CloneVersionDialog : ModernDialog
    {
        public CloneVersionDialog()
        {
            this.DataContext = new CloneVersionViewModel(this);
            
            InitializeComponent();
        }
    }
}
