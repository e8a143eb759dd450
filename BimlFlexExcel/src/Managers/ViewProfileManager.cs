/*
 * Loads named column-visibility profiles from a JSON resource embedded in the add-in and applies
 * them to the workbook's worksheets. The shared instance reads the resource once, when it is
 * created. ApplyViewProfile finds a profile by name and, for each sheet it lists, optionally
 * unhides all columns, then hides or shows each listed column by finding its header in row 1.
 * Errors raised while a profile is applied are swallowed, so a partly applied profile leaves the
 * sheets as far as it got.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using BimlFlexExcel.Models;
using static Utilities;

namespace BimlFlexExcel.Managers
{
    public class ViewProfileManager
    {
        private static ViewProfileManager _cachedViewProfileManager;
        public ViewProfiles ViewProfiles { get; private set; }

        public static ViewProfileManager GetInstance()
        {
            return _cachedViewProfileManager ?? (_cachedViewProfileManager = new ViewProfileManager());
        }

        /// <summary>
        /// The profiles are loaded here, so the first GetInstance call throws if the resource is
        /// missing or its JSON is invalid.
        /// </summary>
        private ViewProfileManager()
        {
            LoadViewProfiles();
        }

        public void LoadViewProfiles()
        {
            var assembly = Assembly.GetExecutingAssembly();
            // A fixed manifest resource name. If it doesn't match, GetManifestResourceStream
            // returns null and the StreamReader constructor throws.
            var profileStreamName = "BimlFlexExcel.Configuration.autoHideColumnProfiles.json";

            using (var stream = assembly.GetManifestResourceStream(profileStreamName))
            using (var reader = new StreamReader(stream))
            {
                var json = reader.ReadToEnd();
                this.ViewProfiles = JsonConvert.DeserializeObject<ViewProfiles>(json);
            }
        }

        public void ApplyViewProfile(string profileName)
        {
            try
            {
                // "Show All" unhides every used column on every worksheet. The lookup below still
                // runs, so a profile with that name is also applied afterwards.
                if (profileName == "Show All")
                {
                    foreach (Microsoft.Office.Interop.Excel.Worksheet worksheet in Globals.ThisWorkbook.Worksheets)
                    {
                        foreach (Microsoft.Office.Interop.Excel.Range column in worksheet.UsedRange.Columns)
                        {
                            column.EntireColumn.Hidden = false;
                        }
                    }
                }

                // The profile name must match exactly, including case. An unknown name, other than
                // "Show All", changes nothing.
                var profile = this.ViewProfiles.Profiles.FirstOrDefault(i => i.ProfileName == profileName);

                if (profile != null)
                {
                    foreach (var table in profile.Tables)
                    {
                        var sheet = MetadataWorksheet.GetWorksheetBaseByName(table.TableName);
                        if (sheet != null)
                        {
                            // ResetOnLoad makes the profile start from a fully visible sheet.
                            // Without it, columns the profile doesn't list keep their current
                            // state.
                            if (profile.ResetOnLoad)
                            {
                                foreach (Microsoft.Office.Interop.Excel.Range column in sheet.Cells.Worksheet.UsedRange.Columns)
                                {
                                    column.EntireColumn.Hidden = false;
                                }
                            }
                            foreach (var column in table.Columns)
                            {
                                // Row 1 is treated as the header row, and the column is looked up
                                // in it by its header text.
                                var headerRow = sheet.Cells[1, 1] as Microsoft.Office.Interop.Excel.Range;

                                if (headerRow != null)
                                {
                                    // Matches the whole cell value with case sensitivity on
                                    // (MatchCase is true), so "Name" won't match "name" or "Full
                                    // Name".
                                    var header = headerRow.EntireRow.Find(column.ColumnName, System.Reflection.Missing.Value, Microsoft.Office.Interop.Excel.XlFindLookIn.xlValues,
                                        Microsoft.Office.Interop.Excel.XlLookAt.xlWhole, Microsoft.Office.Interop.Excel.XlSearchOrder.xlByColumns, Microsoft.Office.Interop.Excel.XlSearchDirection.xlNext,
                                        true, System.Reflection.Missing.Value, System.Reflection.Missing.Value);

                                    // A column the sheet does not have is skipped.
                                    if (header != null)
                                    {
                                        header.EntireColumn.Hidden = column.IsHidden;
                                    }

                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }
    }
}
