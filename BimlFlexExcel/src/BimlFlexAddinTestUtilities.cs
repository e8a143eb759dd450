/*
 * Exposes COM-callable entry points that run the add-in's metadata import and its bulk retrieve
 * and publish actions without going through the ribbon UI. ImportMetadata finds the named
 * connection on the Connections sheet, turns that row into a connection node and passes it to the
 * import dialog's table import routine. Each of the other four methods builds a new RibbonCommands
 * and runs one of its commands with a null parameter.
 */
using System.Windows;
using System.Windows.Threading;

using BimlFlexExcel.Commands;
using BimlFlexExcel.Dialogs;
using BimlFlexExcel.Managers;
using BimlFlexExcel.Properties;
using BimlFlexExcel.TaskPanes;

using Ixvatro.Biml.Extensions;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Table;
using Ixvatro.Windows.Controls.Biml;
using Ixvatro.Windows.Controls.Biml.Managers;

namespace BimlFlexExcel
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]

    public class BimlFlexAddinTestUtilities : IBimlFlexAddinTestUtilities
	{
		public void ImportMetadata(string projectName, string connectionName, ImportMetadataOptionsViewModel importMetadataOptionsViewModel)
		{
			var backgroundTableImportManager = new BackgroundTableImportManager();
            AstDbConnectionNode sourceConnection = null;

            // The scan stops at the first row whose Connection column matches. If no row matches,
            // sourceConnection stays null and the import is skipped without any error.
            foreach (var row in Globals.Connections.ListObjectWrapper.Rows)
            {
                if (row["Connection"] == connectionName)
                {
                    sourceConnection = ExternalDataAccess.GetConnectionNode(row["ConnectionType"], row["Connection"], row["ConnectionString"], row["Provider"]);
                    break;
                }
            }

			if (sourceConnection != null)
			{
				// The database node wraps the looked-up connection under a fixed name and is
				// passed to ImportTables along with the raw connection.
				var sourceAstDatabaseNode = new AstDatabaseNode(null) {Name = "Source Connection", Connection = sourceConnection };
				
				Dialogs.ImportMetadataDialogBox.ImportTables(backgroundTableImportManager, importMetadataOptionsViewModel, projectName, sourceConnection, sourceAstDatabaseNode);
			}
		}

        public void GetAllEntities()
        {
            RibbonCommands commands = new();
            commands.RetrieveAllEntities.Execute(null);
        }

        public void GetAllSettings()
        {
            RibbonCommands commands = new();
            commands.RetrieveAllSettings.Execute(null);
        }

        public void SetAllEntities()
        {
            RibbonCommands commands = new();
            commands.PublishAllEntities.Execute(null);
        }

        public void SetAllSettings()
        {
            RibbonCommands commands = new();
            commands.PublishAllSettings.Execute(null);
        }
    }
}
