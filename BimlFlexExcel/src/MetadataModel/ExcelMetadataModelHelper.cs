/*
 * Builds one Biml metadata-instance document from every worksheet in Globals.MetadataWorksheets.
 * The constructor wraps each worksheet in an entity helper and links the worksheet back to it.
 * GetBiml then writes the outer Biml, Metadata, MetadataInstance and Entities elements around each
 * entity's own output, in worksheet order. A failure in any entity aborts the whole document.
 */
using Ixvatro.Utility.Excel;
using System.Collections.Generic;
using System.Text;

namespace BimlFlexExcel.MetadataModel
{
    /// <summary>
    /// Helper class that manages which Columns Names map to which values and which columns are required per a given Object 
    /// </summary>
    public class ExcelMetadataModelHelper : IExcelMetadataModelHelper
    {
        string _instanceName;
        string _modelName;

        public List<ExcelMetadataEntityHelper> Entities { get; private set; }

        public ExcelMetadataModelHelper(string modelName, string instanceName)
        {
            _modelName = modelName;
            _instanceName = instanceName;

            Entities = new List<ExcelMetadataEntityHelper>();

            foreach (MetadataWorksheet worksheet in Globals.MetadataWorksheets)
            {
                var entity = new ExcelMetadataEntityHelper(modelName, worksheet);

                Entities.Add(entity);
                // The back-reference lets a worksheet reach its helper, and it replaces any helper
                // an earlier model helper assigned to the same worksheet.
                worksheet.ExcelMetadataEntityHelper = entity;
            }
        }

        public string GetBiml() { return GetBiml(null); }

        public string GetBiml(string instanceNameOverride)
        {
            var biml = new StringBuilder();
            // A null, empty or whitespace override falls back to the constructor's name, so
            // GetBiml() and GetBiml("  ") give the same instance name.
            string instanceName = string.IsNullOrWhiteSpace(instanceNameOverride) ? _instanceName : instanceNameOverride;

            biml.Append($"<Biml xmlns=\"http://schemas.ixvatro.com/biml.xsd\"><Metadata><MetadataInstance Name=\"{instanceName}\" MetadataModelName=\"{_modelName}\"><Entities>");

            foreach (var entity in Entities)
            {
                try
                {
                    entity.GetBiml(biml);
                }
                catch (System.Exception e)
                {
                    // Any failure is rewrapped with the worksheet name and the original kept as
                    // InnerException; the partly built text is dropped.
                    throw new System.InvalidOperationException("The Biml of " + entity.Worksheet.Name + " could not be written: " + e.Message, e);
                }
            }

            biml.Append("</Entities></MetadataInstance></Metadata></Biml>");

            return biml.ToString();
        }
    }
}
