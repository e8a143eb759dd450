using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using BimlFlexExcel.Dialogs;
using BimlFlexExcel.Managers;

using Ixvatro.Windows.Controls.ViewModel;

namespace BimlFlexExcel.TaskPanes
{
    /// <summary>
    /// View model of the metadata connection task pane: the connection settings of the workbook and
    /// the customers found in the metadata database.
    /// </summary>
    public class MetadataConnectionInfoViewModel : ViewModelBase
    {
        public MetadataConnectionInfoViewModel(SettingsManager settingsManager, BimlEngine bimlEngine, string workbookPath, bool isReadOnly, bool loadCustomers)
        {
            SettingsManager = settingsManager;
        }

        public SettingsManager SettingsManager { get; }

        /// <summary>A customer of the metadata database, as the drop-downs show it.</summary>
        public class CustomerObject
        {
            public System.Guid CustomerGuid { get; set; }

            public string CustomerName { get; set; }

            public override string ToString() => CustomerName;
        }

        /// <summary>
        /// Shows the create customer form over the pane. The customer created there (the form
        /// records its name as NewCustomer) becomes the workbook's customer.
        /// </summary>
        public void CreateCustomer()
        {
            SettingsManager.NewCustomer = null;
            BindData.ConnectionString = SettingsManager.GetConnectionString(false);

            using (var form = new Form { Text = "Create Customer", AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink,
                FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false, StartPosition = FormStartPosition.CenterScreen })
            {
                form.Controls.Add(new CreateCustomer());
                form.ShowDialog();
            }

            var customer = SettingsManager.NewCustomer == null ? null
                : GetCustomerList(SettingsManager, BindData.ConnectionString, false)?.FirstOrDefault(i => i.CustomerName == SettingsManager.NewCustomer);
            if (customer != null)
            {
                SettingsManager.CustomerUid = customer.CustomerGuid.ToString().ToUpperInvariant();
                SettingsManager.CustomerName = customer.CustomerName;
            }
        }

        /// <summary>The customers in the database; null when it cannot be reached.</summary>
        public static IEnumerable<CustomerObject> GetCustomerList(SettingsManager settingsManager, string connectionString, bool includeDeleted)
        {
            try
            {
                BindData.ConnectionString = connectionString;
                var customers = BindData.ExecuteStoredProcedure("app.GetCustomerList", new Dictionary<string, object> { { "IncludeDeleted", includeDeleted } });

                return customers.Rows.Cast<DataRow>()
                    .Select(i => new CustomerObject { CustomerGuid = (System.Guid)i["CustomerUID"], CustomerName = i["CustomerName"].ToString() })
                    .ToList();
            }
            catch (System.Exception)
            {
                return null;
            }
        }
    }
}
