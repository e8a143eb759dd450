using System;
using System.Linq;

using BimlFlexExcel;

using Microsoft.Office.Interop.Excel;

/// <summary>
/// Workbook helpers: the user's name, settings kept in the workbook's document properties and
/// custom XML, and the cell of a metadata row.
/// </summary>
public static class Utilities
{
    public static string GetUserName()
    {
        return Environment.UserDomainName + "\\" + Environment.UserName;
    }

    public static string GetDocumentProperty(string name, string defaultValue)
    {
        return Globals.ThisWorkbook.CustomDocumentProperties.TryGetValue(name, out var value) && value != null
            ? value.ToString()
            : defaultValue;
    }

    public static bool GetDocumentProperty(string name, bool defaultValue)
    {
        if (Globals.ThisWorkbook.CustomDocumentProperties.TryGetValue(name, out var value) && value != null
            && bool.TryParse(value.ToString(), out var result))
        {
            return result;
        }

        return defaultValue;
    }

    public static void SetDocumentProperty(string name, object value)
    {
        Globals.ThisWorkbook.CustomDocumentProperties[name] = value;
    }

    public static string GetCustomXml(string name, string defaultValue)
    {
        return Globals.ThisWorkbook.InnerObject.CustomXmlParts.TryGetValue(name, out var value) ? value : defaultValue;
    }

    public static void SetCustomXml(string name, string value)
    {
        Globals.ThisWorkbook.InnerObject.CustomXmlParts[name] = value;
    }

    /// <summary>The cell of the row with this UID in the column of this property; null if either is missing.</summary>
    public static Range GetRange(MetadataWorksheet worksheet, string uid, string propertyName)
    {
        if (worksheet == null || uid == null || propertyName == null) return null;

        var row = worksheet.ListObjectWrapper[uid];
        var column = worksheet.ListObjectWrapper.GetColumnIndex(propertyName);

        return row == null || column < 0 ? null : row.Range[1, column];
    }
}
