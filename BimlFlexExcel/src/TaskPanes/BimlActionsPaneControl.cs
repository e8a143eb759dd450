/*
 * A WinForms pane control that fills itself with an ElementHost hosting the WPF
 * MetadataConnectionInfo view. The view is bound to a MetadataConnectionInfoViewModel built from
 * the settings manager, the BIML engine and the workbook's path.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

using BimlFlexExcel.Managers;

using Ixvatro.Windows.Controls.Biml.MetadataConnection;

using Button = System.Windows.Controls.Button;
using ComboBox = System.Windows.Controls.ComboBox;
using DockStyle = System.Windows.Forms.DockStyle;
using Label = System.Windows.Controls.Label;
using TextBox = System.Windows.Controls.TextBox;


namespace BimlFlexExcel.TaskPanes
{
    [ToolboxItem(false)]
    public class BimlActionsPaneControl : UserControl
    {
        private IContainer components;

        private ElementHost elementHost1;

        private MetadataConnectionInfo metadataConnectionInfo1;

        public BimlActionsPaneControl()
        {
            // This must run first, because it creates elementHost1 and sets its child, which the
            // check below reads.
            InitializeComponent();

            // The view model is created and set as DataContext only when the hosted child is a
            // FrameworkElement; otherwise the property stays null.
            if (this.elementHost1.Child is FrameworkElement frameworkElement)
            {
                this.MetadataConnectionInfoViewModel = new MetadataConnectionInfoViewModel(SettingsManager.Instance, BimlEngine.Instance, Globals.ThisWorkbook.Path, false, true);
                frameworkElement.DataContext = this.MetadataConnectionInfoViewModel;
            }
        }

        public MetadataConnectionInfoViewModel MetadataConnectionInfoViewModel { get; private set; }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.elementHost1 = new ElementHost();
            this.metadataConnectionInfo1 = new MetadataConnectionInfo();
            this.SuspendLayout();
            // 
            // elementHost1
            // 
            this.elementHost1.Dock = DockStyle.Fill;
            this.elementHost1.Location = new System.Drawing.Point(0, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(382, 628);
            this.elementHost1.TabIndex = 0;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.metadataConnectionInfo1;
            this.elementHost1.BackColor = System.Drawing.Color.White;
            // 
            // BimlActionsPaneControl
            // 
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.elementHost1);
            this.Name = "BimlActionsPaneControl";
            this.Size = new System.Drawing.Size(382, 628);
            this.ResumeLayout(false);
        }
    }
}
