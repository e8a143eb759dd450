-- Sample metadata for the example and the tests: one customer with "Version 1", two connections,
-- one project, two objects, two columns and a parameter of Customer, and two data type mappings
-- (AnsiString to String(100)). Apply after BimlFlex/src/Database/Schema.sql, Excel.sql and
-- Wcf.sql; it replaces this customer's rows (of every version, and its snapshots) each time.
SELECT "archive"."DeleteRows"("CustomerUID", "UID") FROM "app"."Versions" WHERE "CustomerUID" = 'e0000000-0000-0000-0000-000000000001';
DELETE FROM "archive"."Snapshots" WHERE "CustomerUID" = 'e0000000-0000-0000-0000-000000000001';
DELETE FROM "vsto"."Connections" WHERE "CustomerUID" = 'E0000000-0000-0000-0000-000000000001';
DELETE FROM "app"."Objects" WHERE "CustomerUID" = 'e0000000-0000-0000-0000-000000000001';
DELETE FROM "app"."Projects" WHERE "CustomerUID" = 'e0000000-0000-0000-0000-000000000001';
DELETE FROM "app"."Connections" WHERE "CustomerUID" = 'e0000000-0000-0000-0000-000000000001';
DELETE FROM "app"."Versions" WHERE "CustomerUID" = 'e0000000-0000-0000-0000-000000000001';
DELETE FROM "app"."Customers" WHERE "UID" = 'e0000000-0000-0000-0000-000000000001';

INSERT INTO "meta"."ConnectionType" ("Code", "Name", "IsEnabled")
SELECT 'OLEDB', 'OLE DB', true WHERE NOT EXISTS (SELECT 1 FROM "meta"."ConnectionType" WHERE "Code" = 'OLEDB');
INSERT INTO "meta"."SystemType" ("Code", "Name", "IsEnabled")
SELECT 'MSSQL', 'SQL Server', true WHERE NOT EXISTS (SELECT 1 FROM "meta"."SystemType" WHERE "Code" = 'MSSQL');
INSERT INTO "meta"."IntegrationStage" ("Code", "Name", "IsEnabled")
SELECT v.c, v.n, true FROM (VALUES ('SRC', 'Source System'), ('STG', 'Staging Area')) v(c, n)
WHERE NOT EXISTS (SELECT 1 FROM "meta"."IntegrationStage" WHERE "Code" = v.c);
INSERT INTO "meta"."IntegrationTemplate" ("Code", "Name", "IsEnabled")
SELECT 'SRC-STG', 'Source to Staging', true WHERE NOT EXISTS (SELECT 1 FROM "meta"."IntegrationTemplate" WHERE "Code" = 'SRC-STG');
INSERT INTO "meta"."ObjectType" ("Code", "Name", "IsEnabled")
SELECT 'TBL', 'Table', true WHERE NOT EXISTS (SELECT 1 FROM "meta"."ObjectType" WHERE "Code" = 'TBL');
INSERT INTO "meta"."DataType" ("Code", "Name", "IsEnabled")
SELECT v.c, v.c, true FROM (VALUES ('AnsiString'), ('String'), ('Int32')) v(c)
WHERE NOT EXISTS (SELECT 1 FROM "meta"."DataType" WHERE "Code" = v.c);
INSERT INTO "meta"."ChangeType" ("Code", "Name", "IsEnabled")
SELECT 'T1', 'Type 1', true WHERE NOT EXISTS (SELECT 1 FROM "meta"."ChangeType" WHERE "Code" = 'T1');

INSERT INTO "app"."Customers" ("UID", "Name", "IsActive") VALUES ('e0000000-0000-0000-0000-000000000001', 'Example Customer', true);
INSERT INTO "app"."Versions" ("UID", "Name", "CustomerUID", "IsCurrent", "EffectiveFromDate")
VALUES ('e0000000-0000-0000-0000-000000000002', 'Version 1', 'e0000000-0000-0000-0000-000000000001', true, current_date);

INSERT INTO "app"."Connections" ("UID", "Name", "CustomerUID", "VersionUID", "SystemTypeId", "ConnectionTypeId",
    "IntegrationStageId", "ConnectionString", "Catalog", "RecordSource", "IsDeleted", "RowLastModified")
SELECT v.u::uuid, v.n, 'e0000000-0000-0000-0000-000000000001', 'e0000000-0000-0000-0000-000000000002',
       (SELECT "Id" FROM "meta"."SystemType" WHERE "Code" = 'MSSQL'),
       (SELECT "Id" FROM "meta"."ConnectionType" WHERE "Code" = 'OLEDB'),
       (SELECT "Id" FROM "meta"."IntegrationStage" WHERE "Code" = v.s), v.cs, v.cat, v.rs, false, now()
FROM (VALUES ('e0000000-0000-0000-0000-000000000011', 'AWLT_SRC', 'SRC', 'Data Source=.;Initial Catalog=AdventureWorksLT2012;', 'AdventureWorksLT2012', 'awlt'),
             ('e0000000-0000-0000-0000-000000000012', 'BFX_STG', 'STG', 'Data Source=.;Initial Catalog=BFX_STG;', 'BFX_STG', NULL)) v(u, n, s, cs, cat, rs);

INSERT INTO "app"."Projects" ("UID", "Name", "CustomerUID", "VersionUID", "SourceConnectionUID", "StageConnectionUID",
    "TargetConnectionUID", "IntegrationTemplateId", "IsDeleted", "RowLastModified")
VALUES ('e0000000-0000-0000-0000-000000000021', 'EXT_AWLT', 'e0000000-0000-0000-0000-000000000001', 'e0000000-0000-0000-0000-000000000002',
        'e0000000-0000-0000-0000-000000000011', 'e0000000-0000-0000-0000-000000000012', 'e0000000-0000-0000-0000-000000000012',
        (SELECT "Id" FROM "meta"."IntegrationTemplate" WHERE "Code" = 'SRC-STG'), false, now());

INSERT INTO "app"."Objects" ("UID", "Name", "Schema", "CustomerUID", "VersionUID", "ProjectUID", "ObjectTypeId",
    "ConnectionUID", "IsDeleted", "RowLastModified")
SELECT v.u::uuid, v.n, 'SalesLT', 'e0000000-0000-0000-0000-000000000001', 'e0000000-0000-0000-0000-000000000002',
       'e0000000-0000-0000-0000-000000000021', (SELECT "Id" FROM "meta"."ObjectType" WHERE "Code" = 'TBL'),
       'e0000000-0000-0000-0000-000000000011', false, now()
FROM (VALUES ('e0000000-0000-0000-0000-000000000031', 'Customer'), ('e0000000-0000-0000-0000-000000000032', 'Product')) v(u, n);

INSERT INTO "app"."Columns" ("Name", "CustomerUID", "VersionUID", "ObjectUID", "DataTypeId", "Length", "Ordinal",
    "ChangeTypeId", "IsPrimaryKey", "IsIntegrationKey", "IsIdentity", "IsNullable", "IsDerived")
SELECT v.n, 'e0000000-0000-0000-0000-000000000001', 'e0000000-0000-0000-0000-000000000002', 'e0000000-0000-0000-0000-000000000031',
       (SELECT "Id" FROM "meta"."DataType" WHERE "Code" = v.t), 50, v.o, (SELECT "Id" FROM "meta"."ChangeType" WHERE "Code" = 'T1'),
       v.o = 1, false, false, true, false
FROM (VALUES ('CustomerID', 'Int32', 1), ('FirstName', 'AnsiString', 2)) v(n, t, o);

INSERT INTO "app"."Parameters" ("CustomerUID", "VersionUID", "ObjectUID", "ParameterName")
VALUES ('e0000000-0000-0000-0000-000000000001', 'e0000000-0000-0000-0000-000000000002', 'e0000000-0000-0000-0000-000000000031', 'LastLoad');

INSERT INTO "app"."DataTypeMappings" ("UID", "Name", "CustomerUID", "VersionUID", "DataTypeId", "Length", "MappedToDataTypeUID")
SELECT v.u::uuid, v.n, 'e0000000-0000-0000-0000-000000000001', 'e0000000-0000-0000-0000-000000000002',
       (SELECT "Id" FROM "meta"."DataType" WHERE "Code" = v.t), v.l, v.m::uuid
FROM (VALUES ('e0000000-0000-0000-0000-000000000052', 'String100', 'String', 100, NULL),
             ('e0000000-0000-0000-0000-000000000051', 'AnsiToString', 'AnsiString', NULL, 'e0000000-0000-0000-0000-000000000052')) v(u, n, t, l, m);

-- Business sheets (BimlFlex/src/Database/BusinessSheets.sql): a subject, an entity type, a model,
-- two entities with a relationship, an attribute and the model's entity. ------------------------
DELETE FROM "vsto"."BusinessSubjects" WHERE "CustomerUID" = 'E0000000-0000-0000-0000-000000000001';
DELETE FROM "app"."BusinessSubjects" WHERE "CustomerUID" = 'e0000000-0000-0000-0000-000000000001';
DELETE FROM "app"."BusinessEntityTypes" WHERE "CustomerUID" = 'e0000000-0000-0000-0000-000000000001';
DELETE FROM "app"."BusinessModels" WHERE "CustomerUID" = 'e0000000-0000-0000-0000-000000000001';
DELETE FROM "app"."BusinessEntities" WHERE "CustomerUID" = 'e0000000-0000-0000-0000-000000000001';
DELETE FROM "app"."BusinessAttributes" WHERE "CustomerUID" = 'e0000000-0000-0000-0000-000000000001';
DELETE FROM "app"."BusinessModelEntities" WHERE "CustomerUID" = 'e0000000-0000-0000-0000-000000000001';
DELETE FROM "app"."BusinessEntityRelationships" WHERE "CustomerUID" = 'e0000000-0000-0000-0000-000000000001';
INSERT INTO "meta"."BusinessModelType" ("Code", "Name", "IsEnabled")
SELECT 'CDM', 'Conceptual', true WHERE NOT EXISTS (SELECT 1 FROM "meta"."BusinessModelType" WHERE "Code" = 'CDM');

INSERT INTO "app"."BusinessSubjects" ("UID", "Name", "CustomerUID", "VersionUID", "IsDeleted", "RowLastModified")
VALUES ('e0000000-0000-0000-0000-000000000101', 'Sales', 'e0000000-0000-0000-0000-000000000001', 'e0000000-0000-0000-0000-000000000002', false, now());
INSERT INTO "app"."BusinessEntityTypes" ("UID", "Name", "CustomerUID", "VersionUID", "DisplayRow", "DisplayColumn",
    "IsMatrixEnabled", "IsDeleted", "RowLastModified")
VALUES ('e0000000-0000-0000-0000-000000000102', 'Core', 'e0000000-0000-0000-0000-000000000001', 'e0000000-0000-0000-0000-000000000002', 1, 1, true, false, now());
INSERT INTO "app"."BusinessModels" ("UID", "Name", "CustomerUID", "VersionUID", "BusinessSubjectUID", "BusinessModelTypeId",
    "IsDeleted", "RowLastModified")
VALUES ('e0000000-0000-0000-0000-000000000103', 'Sales Model', 'e0000000-0000-0000-0000-000000000001', 'e0000000-0000-0000-0000-000000000002',
        'e0000000-0000-0000-0000-000000000101', (SELECT "Id" FROM "meta"."BusinessModelType" WHERE "Code" = 'CDM'), false, now());
INSERT INTO "app"."BusinessEntities" ("UID", "Name", "CustomerUID", "VersionUID", "BusinessEntityTypeUID", "IsDeleted", "RowLastModified")
SELECT v.u::uuid, v.n, 'e0000000-0000-0000-0000-000000000001', 'e0000000-0000-0000-0000-000000000002',
       'e0000000-0000-0000-0000-000000000102', false, now()
FROM (VALUES ('e0000000-0000-0000-0000-000000000104', 'Customer'), ('e0000000-0000-0000-0000-000000000105', 'Order')) v(u, n);
INSERT INTO "app"."BusinessAttributes" ("UID", "Name", "CustomerUID", "VersionUID", "BusinessEntityUID", "DataTypeId",
    "Length", "Ordinal", "IsDeleted", "RowLastModified")
VALUES ('e0000000-0000-0000-0000-000000000106', 'CustomerName', 'e0000000-0000-0000-0000-000000000001', 'e0000000-0000-0000-0000-000000000002',
        'e0000000-0000-0000-0000-000000000104', (SELECT "Id" FROM "meta"."DataType" WHERE "Code" = 'String'), 100, 1, false, now());
INSERT INTO "app"."BusinessModelEntities" ("UID", "Name", "CustomerUID", "VersionUID", "BusinessModelUID", "BusinessEntityUID",
    "EntitySortOrder", "IsDeleted", "RowLastModified")
VALUES ('e0000000-0000-0000-0000-000000000107', 'Sales Model.Customer', 'e0000000-0000-0000-0000-000000000001', 'e0000000-0000-0000-0000-000000000002',
        'e0000000-0000-0000-0000-000000000103', 'e0000000-0000-0000-0000-000000000104', 1, false, now());
INSERT INTO "app"."BusinessEntityRelationships" ("UID", "Name", "CustomerUID", "VersionUID", "RelationshipType",
    "BusinessEntityUID", "RelatedBusinessEntityUID", "IsDeleted", "RowLastModified")
VALUES ('e0000000-0000-0000-0000-000000000108', 'Order-Customer', 'e0000000-0000-0000-0000-000000000001', 'e0000000-0000-0000-0000-000000000002',
        'ManyToOne', 'e0000000-0000-0000-0000-000000000105', 'e0000000-0000-0000-0000-000000000104', false, now());
-- End of business sheets ------------------------------------------------------------------------

-- Settings sheets (BimlFlex/src/Database/SettingSheets.sql): a configuration and a setting of
-- "Version 1" (the version and the two data type mappings above fill the other two sheets). ----
DELETE FROM "vsto"."Configurations" WHERE "CustomerUID" = 'E0000000-0000-0000-0000-000000000001';
DELETE FROM "vsto"."Settings" WHERE "CustomerUID" = 'E0000000-0000-0000-0000-000000000001';
DELETE FROM "vsto"."DataTypeMappings" WHERE "CustomerUID" = 'E0000000-0000-0000-0000-000000000001';
DELETE FROM "vsto"."Versions" WHERE "CustomerUID" = 'E0000000-0000-0000-0000-000000000001';
INSERT INTO "meta"."ConfigurationAttribute" ("Code", "Name", "IsEnabled")
SELECT 'DER', 'Derived', true WHERE NOT EXISTS (SELECT 1 FROM "meta"."ConfigurationAttribute" WHERE "Code" = 'DER');

INSERT INTO "app"."Configurations" ("UID", "CustomerUID", "VersionUID", "ConfigurationKey", "ConfigurationValue",
    "ConfigurationDataType", "ConfigurationOrder", "StagingAttributeId", "IsNullable", "IsDeleted", "RowLastModified")
VALUES ('e0000000-0000-0000-0000-000000000061', 'e0000000-0000-0000-0000-000000000001', 'e0000000-0000-0000-0000-000000000002',
        'RowEffectiveFromDate', 'FlexRowEffectiveFromDate', 'DateTime2', 1,
        (SELECT "Id" FROM "meta"."ConfigurationAttribute" WHERE "Code" = 'DER'), false, false, now());
INSERT INTO "app"."Settings" ("UID", "CustomerUID", "VersionUID", "SettingKey", "SettingValue", "SettingDataType",
    "SettingDisplayGrouping", "SettingDisplayOrder", "IsDeleted", "RowLastModified")
VALUES ('e0000000-0000-0000-0000-000000000071', 'e0000000-0000-0000-0000-000000000001', 'e0000000-0000-0000-0000-000000000002',
        'AppendSchema', 'Y', 'Boolean', 'Naming', 1, false, now());
-- End of settings sheets ------------------------------------------------------------------------

-- Batches, attributes and test cases (BimlFlex/src/Database/Sheets.sql): a batch, an attribute of
-- Customer and a test case of Customer. -----------------------------------------------------------
DELETE FROM "vsto"."Batches" WHERE "CustomerUID" = 'E0000000-0000-0000-0000-000000000001';
DELETE FROM "vsto"."Columns" WHERE "CustomerUID" = 'E0000000-0000-0000-0000-000000000001';
DELETE FROM "vsto"."Parameters" WHERE "CustomerUID" = 'E0000000-0000-0000-0000-000000000001';
DELETE FROM "vsto"."CustomAttributes" WHERE "CustomerUID" = 'E0000000-0000-0000-0000-000000000001';
DELETE FROM "vsto"."TestCases" WHERE "CustomerUID" = 'E0000000-0000-0000-0000-000000000001';

INSERT INTO "app"."Batches" ("UID", "Name", "CustomerUID", "VersionUID", "NoOfThreads", "UseOrchestration", "IsDeleted", "RowLastModified")
VALUES ('e0000000-0000-0000-0000-000000000041', 'LOAD_BFX_STG', 'e0000000-0000-0000-0000-000000000001',
        'e0000000-0000-0000-0000-000000000002', 4, true, false, now());
INSERT INTO "app"."CustomAttributes" ("UID", "CustomerUID", "VersionUID", "ConnectionUID", "ObjectUID", "AttributeKey",
    "AttributeValue", "IsDeleted", "RowLastModified")
VALUES ('e0000000-0000-0000-0000-000000000042', 'e0000000-0000-0000-0000-000000000001', 'e0000000-0000-0000-0000-000000000002',
        'e0000000-0000-0000-0000-000000000011', 'e0000000-0000-0000-0000-000000000031', 'Owner', 'Sales', false, now());
INSERT INTO "app"."TestCases" ("UID", "Name", "CustomerUID", "VersionUID", "ConnectionUID", "ObjectUID", "TestAssert",
    "TestExpectedResult", "TestOperator", "TestOrdinal", "TestLogResult", "IsDeleted", "RowLastModified")
VALUES ('e0000000-0000-0000-0000-000000000043', 'CustomerRowCount', 'e0000000-0000-0000-0000-000000000001',
        'e0000000-0000-0000-0000-000000000002', 'e0000000-0000-0000-0000-000000000011', 'e0000000-0000-0000-0000-000000000031',
        'SELECT COUNT(*) FROM SalesLT.Customer', '0', '>', 1, true, false, now());
-- End of batches, attributes and test cases -----------------------------------------------------
