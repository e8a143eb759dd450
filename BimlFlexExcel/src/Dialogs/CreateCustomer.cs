/*
 * A WinForms control that collects a customer name and an optional GUID, validates them, and calls
 * BindData.CreateNewCustomer. On success it records the name in SettingsManager.NewCustomer and
 * closes the hosting form. On any failure it shows a message and stays open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BimlFlexExcel.Dialogs
{
    public partial class CreateCustomer : UserControl
    {
        public CreateCustomer()
        {
            InitializeComponent();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (this.ParentForm != null)
            {
                this.ParentForm.Close();
            }
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            string customerName = this.tbCustomer.Text;

            // Empty or whitespace-only names are rejected, but a name with surrounding spaces is
            // sent as typed.
            if (string.IsNullOrWhiteSpace(customerName))
            {
                MessageBox.Show("Please enter a Customer Name.");
                return;
            }

            Dictionary<string, string> parameters = new Dictionary<string, string>()
            {
                { "@CustomerName", customerName }
            };

            // When auto-generate is checked, no @CustomerUID key is added, so the dictionary holds
            // only the name.
            if (!this.cbGenerateGuid.Checked)
            {
                Guid result;

                if (!Guid.TryParse(this.tbGuid.Text, out result))
                {
                    MessageBox.Show("Please enter a valid GUID or choose to have one generated automatically.");
                    return;
                }
                else
                {
                    // Guid.ToString writes the parsed value in lowercase hyphenated form, so input
                    // in braces or in uppercase is normalized.
                    parameters.Add("@CustomerUID", result.ToString());
                }
            }

            bool isCreated = BindData.CreateNewCustomer(parameters);

            if (isCreated)
            {
                // NewCustomer is set only when a parent form exists.
                if(this.ParentForm != null)
                {
                    Managers.SettingsManager.Instance.NewCustomer = customerName;
                    this.ParentForm.Close();
                }
            }
            else
            {
                MessageBox.Show("Unable to create new customer.");
            }
        }

        /// <summary>
        /// The GUID label and box start hidden because the checkbox starts checked, and unchecking
        /// it shows them.
        /// </summary>
        private void cbGenerateGuid_CheckedChanged(object sender, EventArgs e)
        {
            if(this.cbGenerateGuid.Checked)
            {
                this.labelGuid.Visible = false;
                this.tbGuid.Visible = false;
            }
            else
            {
                this.labelGuid.Visible = true;
                this.tbGuid.Visible = true;
            }
        }
    }
}
