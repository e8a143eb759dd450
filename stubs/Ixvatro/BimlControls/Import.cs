// Part of the replacement for the maker's Biml libraries: the database object model the engine
// imports into (Ixvatro.Languages.Biml.Connection / .Table), the table import of the Biml controls
// (Ixvatro.Windows.Controls.Biml*) and the schema helpers (Ixvatro.Biml.*). The import engine is a
// plain stand-in: its manager returns the tables it was given in ImportResults.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Table;

namespace Ixvatro.Languages.Biml.Connection
{
    public class AstDbConnectionNode : AstNode
    {
        public AstDbConnectionNode(AstNode parent) : base(parent) { }
        public string ConnectionString { get; set; }
        public string Provider { get; set; }
    }

    public class AstOleDbConnectionNode : AstDbConnectionNode
    {
        public AstOleDbConnectionNode(AstNode parent) : base(parent) { }
    }

    public class AstAdoNetConnectionNode : AstDbConnectionNode
    {
        public AstAdoNetConnectionNode(AstNode parent) : base(parent) { }
    }
}

namespace Ixvatro.Languages.Biml.Table
{
    public class AstScopedNode : AstNode
    {
        public AstScopedNode(AstNode parent) : base(parent) { }
        public string ScopedName => ParentItem is AstScopedNode p && p.Name != null ? p.ScopedName + "." + Name : Name;
    }

    public class AstDatabaseNode : AstScopedNode
    {
        public AstDatabaseNode(AstNode parent) : base(parent) { }
        public AstDbConnectionNode Connection { get; set; }
    }

    public class AstSchemaNode : AstScopedNode
    {
        public AstSchemaNode(AstNode parent) : base(parent) { }
    }

    public class AstTableNode : AstScopedNode
    {
        public AstTableNode(AstNode parent) : base(parent) { }
        public AstSchemaNode Schema { get; set; }
        public List<AstTableColumnBaseNode> Columns { get; } = new List<AstTableColumnBaseNode>();
        public List<AstTableKeyBaseNode> Keys { get; } = new List<AstTableKeyBaseNode>();
        public List<AstTableIndexNode> Indexes { get; } = new List<AstTableIndexNode>();
        public AstTableKeyBaseNode PreferredKey => Keys.FirstOrDefault(k => k.FriendlyTypeName.EndsWith("PrimaryKey")) ?? Keys.FirstOrDefault();
    }

    public class AstTableColumnBaseNode : AstScopedNode
    {
        public AstTableColumnBaseNode(AstNode parent) : base(parent) { }
        public System.Data.DbType DataType { get; set; }
        public int Length { get; set; }
        public int Precision { get; set; }
        public int Scale { get; set; }
        public string CustomType { get; set; }
        public int IdentityIncrement { get; set; }
        public bool IsNullable { get; set; }
        public string Default { get; set; }
    }

    public class AstTableColumnTableReferenceNode : AstTableColumnBaseNode
    {
        public AstTableColumnTableReferenceNode(AstNode parent) : base(parent) { }
        public AstTableNode ForeignTable { get; set; }
    }

    public class AstMultipleColumnTableReferenceNode : AstTableColumnBaseNode
    {
        public AstMultipleColumnTableReferenceNode(AstNode parent) : base(parent) { }
        public string MultipleColumnTableReferenceGroupName { get; set; }
        public AstTableNode ForeignTable { get; set; }
        public AstTableColumnBaseNode ForeignColumn { get; set; }
    }

    public class AstTableColumnReferenceNode : AstNode
    {
        public AstTableColumnReferenceNode(AstNode parent) : base(parent) { }
        public AstTableColumnBaseNode Column { get; set; }
    }

    public class AstTableKeyBaseNode : AstNode
    {
        public AstTableKeyBaseNode(AstNode parent) : base(parent) { }
        public string FriendlyTypeName { get; set; }
        public List<AstNode> Columns { get; } = new List<AstNode>();
    }

    public class AstTableIndexNode : AstNode
    {
        public AstTableIndexNode(AstNode parent) : base(parent) { }
        public bool Unique { get; set; }
        public List<AstNode> Columns { get; } = new List<AstNode>();
    }
}

namespace Ixvatro.Biml.Extensions
{
    /// <summary>Builds a connection node from the values of a Connections row.</summary>
    public static class ExternalDataAccess
    {
        public static AstDbConnectionNode GetConnectionNode(string connectionType, string name, string connectionString, string provider)
        {
            if (string.IsNullOrEmpty(name)) return null;

            AstDbConnectionNode node = string.Equals(connectionType, "ADONET", StringComparison.OrdinalIgnoreCase)
                ? new AstAdoNetConnectionNode(null)
                : new AstOleDbConnectionNode(null);
            node.Name = name;
            node.ConnectionString = connectionString;
            node.Provider = provider;
            return node;
        }
    }

    /// <summary>The column of a target table derived from a source column's type.</summary>
    public class ColumnProperties
    {
        public int Length { get; set; }
        public string ProviderDatatype { get; set; }
        public string ProviderLength { get; set; }
        public string ProviderPrecision { get; set; }
        public string ProviderScale { get; set; }
    }

    public static class MetadataHelper
    {
        public static ColumnProperties GetColumnProperties(string dataType, string name, string connectionType, int length, int precision, int scale, int ordinal, string customType)
        {
            return new ColumnProperties
            {
                Length = length,
                ProviderDatatype = customType ?? dataType,
                ProviderLength = length.ToString(),
                ProviderPrecision = precision.ToString(),
                ProviderScale = scale.ToString(),
            };
        }
    }
}

namespace Ixvatro.Biml.CoreLowerer.SchemaManagement
{
    [Flags]
    public enum ImportOptions
    {
        None = 0,
        ExcludeViews = 1,
    }

    public enum ViewImportOption
    {
        TablesOnly,
        TablesAndViews,
    }
}

namespace Ixvatro.Windows.Controls.Biml.ViewModel.ImportTables
{
    public enum FilterType
    {
        Search,
    }

    public class ImportDatabaseViewModel
    {
        public string FilterText { get; set; }
        public FilterType? LastFilter { get; private set; }
        public void Filter(FilterType filterType, bool expand) => LastFilter = filterType;
    }
}

namespace Ixvatro.Windows.Controls.Biml.Managers
{
    using Ixvatro.Biml.CoreLowerer.SchemaManagement;
    using Ixvatro.Windows.Controls.Biml.ViewModel.ImportTables;

    public class ImportTablesParameters
    {
        public ImportTablesParameters(AstDbConnectionNode connection, AstDatabaseNode database, string schemaFilter, string tableFilter, bool schemaFilterExactMatch, bool tableFilterExactMatch)
        {
            Connection = connection;
            Database = database;
            SchemaFilter = schemaFilter;
            TableFilter = tableFilter;
            SchemaFilterExactMatch = schemaFilterExactMatch;
            TableFilterExactMatch = tableFilterExactMatch;
        }

        public AstDbConnectionNode Connection { get; }
        public AstDatabaseNode Database { get; }
        public string SchemaFilter { get; }
        public string TableFilter { get; }
        public bool SchemaFilterExactMatch { get; }
        public bool TableFilterExactMatch { get; }
    }

    public class ImportResults
    {
        public List<AstTableNode> TableNodes { get; } = new List<AstTableNode>();
    }

    /// <summary>
    /// Reads the tables of a source database in the background. The engine that reads a source's
    /// schema is a plain stand-in: it returns the tables put in <see cref="SourceTables"/>.
    /// </summary>
    public class BackgroundTableImportManager
    {
        public List<AstTableNode> SourceTables { get; } = new List<AstTableNode>();

        public List<ImportDatabaseViewModel> ImportDatabaseViewModels { get; } = new List<ImportDatabaseViewModel>();

        public ImportResults Import(AstDbConnectionNode connection, AstDatabaseNode database, ViewImportOption viewImportOption, ImportOptions importOptions)
        {
            var results = new ImportResults();
            results.TableNodes.AddRange(SourceTables);
            return results;
        }

        public void OnDoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = e.Argument;
        }

        public void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ImportDatabaseViewModels.Clear();
            ImportDatabaseViewModels.Add(new ImportDatabaseViewModel());
        }
    }
}

namespace Ixvatro.Windows.Controls.Biml
{
    /// <summary>Namespace holder: imported by the workbook's test utilities.</summary>
    internal static class BimlControlsPlaceholder
    {
    }
}

namespace Ixvatro.Windows.Controls.Biml.Dialogs
{
    using Ixvatro.Windows.Controls.Biml.Managers;
    using Ixvatro.Windows.Controls.Dialogs;

    /// <summary>Base of the import dialogs: the chosen source and the import manager.</summary>
    public class ImportTablesDialogBase : ModernDialog, INotifyPropertyChanged
    {
        public ImportTablesDialogBase()
        {
            BackgroundTableImportManager = new BackgroundTableImportManager();
        }

        public BackgroundTableImportManager BackgroundTableImportManager { get; }

        public AstNode Connection { get; set; }

        public AstDatabaseNode Database { get; set; }

        public new event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
