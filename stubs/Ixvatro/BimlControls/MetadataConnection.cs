// Part of the replacement for the maker's Biml control library: the metadata connection task pane
// control and its settings contract (Ixvatro.Windows.Controls.Biml.MetadataConnection).
using System.Windows.Controls;

namespace Ixvatro.Windows.Controls.Biml.MetadataConnection
{
    public enum AadAuthentication
    {
        WindowsAuthentication,
        SqlServerAuthentication,
        AadPasswordAuthentication,
        AadIntegratedAuthentication,
        AadMultiFactorAuthentication,
    }

    /// <summary>Reads and writes the metadata connection settings by name.</summary>
    public interface IMetadataConnectionSettingsProvider
    {
    }

    /// <summary>The task pane's view: bound to its view model through DataContext.</summary>
    public class MetadataConnectionInfo : UserControl
    {
    }
}
