// The workbook's classes name MetadataWorksheet from several namespaces without importing it.
global using BimlFlexExcel.MetadataModel;
