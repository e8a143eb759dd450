// Namespaces the workbook's files import; their classes are not part of these jobs.
namespace BimlFlexExcel.Utility
{
}

namespace BimlFlexExcel.Handlers
{
}

namespace BimlFlexExcel.Test.MetadataWorksheets
{
}

namespace BimlFlexExcel.Dialogs.AddEntity
{
}
