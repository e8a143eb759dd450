using System.Runtime.InteropServices;

using BimlFlexExcel.Dialogs;

namespace BimlFlexExcel
{
    /// <summary>What the workbook offers to test automation from outside Excel (COM visible).</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IBimlFlexAddinTestUtilities
    {
        void ImportMetadata(string projectName, string connectionName, ImportMetadataOptionsViewModel importMetadataOptionsViewModel);

        void GetAllEntities();

        void GetAllSettings();

        void SetAllEntities();

        void SetAllSettings();
    }
}
