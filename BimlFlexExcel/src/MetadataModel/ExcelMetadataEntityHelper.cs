using System.Security;
using System.Text;

namespace BimlFlexExcel.MetadataModel
{
    /// <summary>Writes the rows of one metadata sheet as the Biml of its entity.</summary>
    public class ExcelMetadataEntityHelper
    {
        public ExcelMetadataEntityHelper(string modelName, MetadataWorksheet worksheet)
        {
            Worksheet = worksheet;
        }

        public MetadataWorksheet Worksheet { get; }

        /// <summary>One Item per row, named by its UID, with one Value per column.</summary>
        public void GetBiml(StringBuilder biml)
        {
            biml.Append($"<Entity Name=\"{SecurityElement.Escape(Worksheet.MetadataModelEntityName)}\"><Items>");

            foreach (var row in Worksheet.ListObjectWrapper.Rows)
            {
                biml.Append($"<Item Name=\"{SecurityElement.Escape(row["UID"])}\"><Values>");

                foreach (var columnName in row.ColumnNames)
                {
                    if (columnName == "UID") continue;

                    biml.Append($"<Value PropertyName=\"{SecurityElement.Escape(columnName)}\">{SecurityElement.Escape(row[columnName])}</Value>");
                }

                biml.Append("</Values></Item>");
            }

            biml.Append("</Items></Entity>");
        }
    }
}
