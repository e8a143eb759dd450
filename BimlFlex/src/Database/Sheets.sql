-- Retrieve and publish of the workbook's sheets Batches, Columns, Parameters, Attributes (entity
-- CustomAttributes) and TestCases, in the conventions of Excel.sql (whose vsto."YesNo", "IsYes" and
-- "VersionUID" they use). vsto."GetVstoColumns" is in Wcf.sql. Applied after Schema.sql and Excel.sql;
-- can be applied again.
--
-- A sheet's columns are those of its staging table. An object is named "Schema.Name" beside its
-- connection; a referenced or target table is named "Connection.Schema.Name".

-- Name lookups ------------------------------------------------------------------------------

CREATE OR REPLACE FUNCTION "vsto"."SheetObjectUID"(versionuid uuid, connection text, object text) RETURNS uuid
LANGUAGE sql STABLE AS $$
    SELECT o."UID" FROM "app"."Objects" o
    JOIN "app"."Connections" c ON c."UID" = o."ConnectionUID"
    WHERE o."VersionUID" = versionuid AND coalesce(o."Schema" || '.', '') || o."Name" = object
      AND (coalesce(connection, '') = '' OR c."Name" = connection)
    LIMIT 1
$$;

CREATE OR REPLACE FUNCTION "vsto"."SheetColumnUID"(versionuid uuid, connection text, object text, columnname text)
RETURNS uuid
LANGUAGE sql STABLE AS $$
    SELECT "UID" FROM "app"."Columns"
    WHERE "ObjectUID" = "vsto"."SheetObjectUID"(versionuid, connection, object) AND "Name" = columnname
$$;

-- tbl is "Connection.Schema.Name".
CREATE OR REPLACE FUNCTION "vsto"."SheetTableColumnUID"(versionuid uuid, tbl text, columnname text) RETURNS uuid
LANGUAGE sql STABLE AS $$
    SELECT "vsto"."SheetColumnUID"(versionuid, split_part(tbl, '.', 1),
        substr(tbl, length(split_part(tbl, '.', 1)) + 2), columnname)
$$;

CREATE OR REPLACE FUNCTION "vsto"."SheetUID"(tbl text, versionuid uuid, name text) RETURNS uuid
LANGUAGE plpgsql STABLE AS $$
DECLARE
    result uuid;
BEGIN
    EXECUTE format('SELECT "UID" FROM "app".%I WHERE "VersionUID" = $1 AND "Name" = $2 LIMIT 1', tbl)
        INTO result USING versionuid, name;
    RETURN result;
END
$$;

-- Batches -----------------------------------------------------------------------------------

CREATE OR REPLACE FUNCTION "vsto"."GetVstoBatches"(customeruid text, versionname text, showdeleted boolean,
    showexcluded boolean, username text, isusermode boolean)
RETURNS TABLE ("UID" text, "Batch" text, "NoOfThreads" text, "UseOrchestration" text, "UseSsisExpress" text,
    "PrecedenceConstraint" text, "NoOfContainers" text, "Description" text, "IsDeleted" text, "ClonedFromUID" text,
    "RowLastModified" timestamp, "CustomerUID" text, "VersionName" text, "ChangeSet" text, "ChangeDate" timestamp,
    "RowChangeType" text)
LANGUAGE sql STABLE AS $$
    SELECT upper(b."UID"::text), b."Name", b."NoOfThreads"::text, "vsto"."YesNo"(b."UseOrchestration"),
           "vsto"."YesNo"(b."UseSsisExpress"), b."PrecedenceConstraint", b."NoOfContainers"::text, b."Description",
           "vsto"."YesNo"(b."IsDeleted"), NULL, b."RowLastModified", NULL, NULL, NULL, NULL::timestamp, NULL
    FROM "app"."Batches" b
    WHERE "vsto"."IsListed"(b."CustomerUID", b."VersionUID", b."IsDeleted", customeruid, versionname, showdeleted)
    ORDER BY b."Name"
$$;

CREATE OR REPLACE FUNCTION "vsto"."SetBatches"(username text, rowlastmodified timestamp, isusermode boolean)
RETURNS integer
LANGUAGE plpgsql AS $$
DECLARE
    r "vsto"."Batches";
    applied integer := 0;
BEGIN
    FOR r IN SELECT * FROM "vsto"."Batches" ORDER BY "id" LOOP
        IF r."RowChangeType" = 'D' THEN
            UPDATE "app"."Batches" SET "IsDeleted" = true, "RowLastModified" = now() WHERE "UID" = r."UID"::uuid;
        ELSE
            INSERT INTO "app"."Batches" ("UID", "Name", "CustomerUID", "VersionUID", "NoOfThreads", "UseSsisExpress",
                "UseOrchestration", "PrecedenceConstraint", "NoOfContainers", "Description", "IsDeleted", "RowLastModified")
            VALUES (r."UID"::uuid, r."Batch", r."CustomerUID"::uuid, "vsto"."VersionUID"(r."CustomerUID", r."VersionName"),
                nullif(r."NoOfThreads", '')::smallint, "vsto"."IsYes"(r."UseSsisExpress"), "vsto"."IsYes"(r."UseOrchestration"),
                r."PrecedenceConstraint", nullif(r."NoOfContainers", '')::smallint, r."Description",
                coalesce("vsto"."IsYes"(r."IsDeleted"), false), now())
            ON CONFLICT ("UID") DO UPDATE SET
                "Name" = EXCLUDED."Name", "NoOfThreads" = EXCLUDED."NoOfThreads", "UseSsisExpress" = EXCLUDED."UseSsisExpress",
                "UseOrchestration" = EXCLUDED."UseOrchestration", "PrecedenceConstraint" = EXCLUDED."PrecedenceConstraint",
                "NoOfContainers" = EXCLUDED."NoOfContainers", "Description" = EXCLUDED."Description",
                "IsDeleted" = EXCLUDED."IsDeleted", "RowLastModified" = EXCLUDED."RowLastModified";
        END IF;
        DELETE FROM "vsto"."Batches" WHERE "id" = r."id";
        applied := applied + 1;
    END LOOP;
    RETURN applied;
END
$$;

-- Columns -----------------------------------------------------------------------------------

CREATE OR REPLACE FUNCTION "vsto"."SetColumns"(username text, rowlastmodified timestamp, isusermode boolean)
RETURNS integer
LANGUAGE plpgsql AS $$
DECLARE
    r "vsto"."Columns";
    applied integer := 0;
    version_uid uuid;
BEGIN
    FOR r IN SELECT * FROM "vsto"."Columns" ORDER BY "id" LOOP
        version_uid := "vsto"."VersionUID"(r."CustomerUID", r."VersionName");
        IF r."RowChangeType" = 'D' THEN
            UPDATE "app"."Columns" SET "IsDeleted" = true, "RowLastModified" = now() WHERE "UID" = r."UID"::uuid;
        ELSE
            INSERT INTO "app"."Columns" ("UID", "Name", "CustomerUID", "VersionUID", "ObjectUID", "ReferenceColumnUID",
                "TargetColumnUID", "ColumnAlias", "FriendlyName", "Description", "DataTypeId", "Length", "Precision",
                "Scale", "Ordinal", "ChangeTypeId", "IsPrimaryKey", "IsIntegrationKey", "IsSourceKey", "IsIdentity",
                "IsNullable", "IsDerived", "IsNotPersistent", "ExcludeFromModel", "ModelOverrideName", "ModelGrouping",
                "ModelReference", "DataTypeMappingUID", "SqlSourceExpression", "SqlTargetExpression",
                "SsisDataflowExpression", "AdfDataflowExpression", "SolveOrder", "DefaultValue", "DisplayFolder",
                "Comments", "IsDeleted", "RowLastModified")
            VALUES (r."UID"::uuid, r."ColumnName", r."CustomerUID"::uuid, version_uid,
                "vsto"."SheetObjectUID"(version_uid, r."Connection", r."Object"),
                "vsto"."SheetTableColumnUID"(version_uid, r."ReferenceTable", r."ReferenceColumnName"),
                "vsto"."SheetTableColumnUID"(version_uid, r."TargetTable", r."TargetColumnName"),
                r."ColumnAlias", r."FriendlyName", r."Description",
                (SELECT "Id" FROM "meta"."DataType" WHERE "Code" = r."DataType"),
                nullif(r."Length", '')::integer, nullif(r."Precision", '')::integer, nullif(r."Scale", '')::integer,
                nullif(r."Ordinal", '')::integer, (SELECT "Id" FROM "meta"."ChangeType" WHERE "Code" = r."ChangeType"),
                coalesce("vsto"."IsYes"(r."IsPrimaryKey"), false), coalesce("vsto"."IsYes"(r."IsIntegrationKey"), false),
                "vsto"."IsYes"(r."IsSourceKey"), coalesce("vsto"."IsYes"(r."IsIdentity"), false),
                coalesce("vsto"."IsYes"(r."IsNullable"), false), coalesce("vsto"."IsYes"(r."IsDerived"), false),
                "vsto"."IsYes"(r."IsNotPersistent"), "vsto"."IsYes"(r."ExcludeFromModel"), r."ModelOverrideName",
                r."ModelGrouping", r."ModelReference", "vsto"."SheetUID"('DataTypeMappings', version_uid, r."DataTypeMapping"),
                r."SqlSourceExpression", r."SqlTargetExpression", r."SsisDataflowExpression", r."AdfDataflowExpression",
                nullif(r."SolveOrder", '')::smallint, r."DefaultValue", r."DisplayFolder", r."Comments",
                coalesce("vsto"."IsYes"(r."IsDeleted"), false), now())
            ON CONFLICT ("UID") DO UPDATE SET
                "Name" = EXCLUDED."Name", "ObjectUID" = EXCLUDED."ObjectUID", "ReferenceColumnUID" = EXCLUDED."ReferenceColumnUID",
                "TargetColumnUID" = EXCLUDED."TargetColumnUID", "ColumnAlias" = EXCLUDED."ColumnAlias",
                "FriendlyName" = EXCLUDED."FriendlyName", "Description" = EXCLUDED."Description",
                "DataTypeId" = EXCLUDED."DataTypeId", "Length" = EXCLUDED."Length", "Precision" = EXCLUDED."Precision",
                "Scale" = EXCLUDED."Scale", "Ordinal" = EXCLUDED."Ordinal", "ChangeTypeId" = EXCLUDED."ChangeTypeId",
                "IsPrimaryKey" = EXCLUDED."IsPrimaryKey", "IsIntegrationKey" = EXCLUDED."IsIntegrationKey",
                "IsSourceKey" = EXCLUDED."IsSourceKey", "IsIdentity" = EXCLUDED."IsIdentity",
                "IsNullable" = EXCLUDED."IsNullable", "IsDerived" = EXCLUDED."IsDerived",
                "IsNotPersistent" = EXCLUDED."IsNotPersistent", "ExcludeFromModel" = EXCLUDED."ExcludeFromModel",
                "ModelOverrideName" = EXCLUDED."ModelOverrideName", "ModelGrouping" = EXCLUDED."ModelGrouping",
                "ModelReference" = EXCLUDED."ModelReference", "DataTypeMappingUID" = EXCLUDED."DataTypeMappingUID",
                "SqlSourceExpression" = EXCLUDED."SqlSourceExpression", "SqlTargetExpression" = EXCLUDED."SqlTargetExpression",
                "SsisDataflowExpression" = EXCLUDED."SsisDataflowExpression",
                "AdfDataflowExpression" = EXCLUDED."AdfDataflowExpression", "SolveOrder" = EXCLUDED."SolveOrder",
                "DefaultValue" = EXCLUDED."DefaultValue", "DisplayFolder" = EXCLUDED."DisplayFolder",
                "Comments" = EXCLUDED."Comments", "IsDeleted" = EXCLUDED."IsDeleted",
                "RowLastModified" = EXCLUDED."RowLastModified";
        END IF;
        DELETE FROM "vsto"."Columns" WHERE "id" = r."id";
        applied := applied + 1;
    END LOOP;
    RETURN applied;
END
$$;

-- Parameters --------------------------------------------------------------------------------

CREATE OR REPLACE FUNCTION "vsto"."GetVstoParameters"(customeruid text, versionname text, showdeleted boolean,
    showexcluded boolean, username text, isusermode boolean)
RETURNS TABLE ("UID" text, "Connection" text, "Object" text, "ColumnName" text, "ParameterName" text,
    "ParameterOperator" text, "ParameterDefault" text, "ParameterDataType" text, "ParameterSql" text,
    "ParameterToName" text, "ParameterToOperator" text, "ExecuteSqlOnSource" text, "ParameterColumnExpression" text,
    "ParameterSqlExpression" text, "ParameterOverride" text, "ParameterOrdinal" text, "Description" text,
    "IsProjectParameter" text, "IsNotPersisted" text, "IsDeleted" text, "RowLastModified" timestamp,
    "ClonedFromUID" text, "CustomerUID" text, "VersionName" text, "ChangeSet" text, "ChangeDate" timestamp,
    "RowChangeType" text)
LANGUAGE sql STABLE AS $$
    SELECT upper(p."UID"::text), c."Name", coalesce(o."Schema" || '.', '') || o."Name", col."Name", p."ParameterName",
           p."ParameterOperator", p."ParameterDefault", p."ParameterDataType", p."ParameterSql", p."ParameterToName",
           p."ParameterToOperator", "vsto"."YesNo"(p."ExecuteSqlOnSource"), p."ParameterColumnExpression",
           p."ParameterSqlExpression", p."ParameterOverride", p."ParameterOrdinal"::text, p."Description",
           "vsto"."YesNo"(p."IsProjectParameter"), "vsto"."YesNo"(p."IsNotPersisted"), "vsto"."YesNo"(p."IsDeleted"),
           p."RowLastModified", NULL, NULL, NULL, NULL, NULL::timestamp, NULL
    FROM "app"."Parameters" p
    LEFT JOIN "app"."Connections" c ON c."UID" = p."ConnectionUID"
    LEFT JOIN "app"."Objects" o ON o."UID" = p."ObjectUID"
    LEFT JOIN "app"."Columns" col ON col."UID" = p."ColumnUID"
    WHERE "vsto"."IsListed"(p."CustomerUID", p."VersionUID", p."IsDeleted", customeruid, versionname, showdeleted)
    ORDER BY o."Schema", o."Name", p."ParameterOrdinal", p."ParameterName"
$$;

CREATE OR REPLACE FUNCTION "vsto"."SetParameters"(username text, rowlastmodified timestamp, isusermode boolean)
RETURNS integer
LANGUAGE plpgsql AS $$
DECLARE
    r "vsto"."Parameters";
    applied integer := 0;
    version_uid uuid;
BEGIN
    FOR r IN SELECT * FROM "vsto"."Parameters" ORDER BY "id" LOOP
        version_uid := "vsto"."VersionUID"(r."CustomerUID", r."VersionName");
        IF r."RowChangeType" = 'D' THEN
            UPDATE "app"."Parameters" SET "IsDeleted" = true, "RowLastModified" = now() WHERE "UID" = r."UID"::uuid;
        ELSE
            INSERT INTO "app"."Parameters" ("UID", "CustomerUID", "VersionUID", "ConnectionUID", "ObjectUID", "ColumnUID",
                "ParameterName", "ParameterOperator", "ParameterDefault", "ParameterDataType", "ParameterSql",
                "ParameterToName", "ParameterToOperator", "ExecuteSqlOnSource", "ParameterColumnExpression",
                "ParameterSqlExpression", "ParameterOverride", "ParameterOrdinal", "Description", "IsProjectParameter",
                "IsNotPersisted", "IsDeleted", "RowLastModified")
            VALUES (r."UID"::uuid, r."CustomerUID"::uuid, version_uid, "vsto"."SheetUID"('Connections', version_uid, r."Connection"),
                "vsto"."SheetObjectUID"(version_uid, r."Connection", r."Object"),
                "vsto"."SheetColumnUID"(version_uid, r."Connection", r."Object", r."ColumnName"),
                r."ParameterName", r."ParameterOperator", r."ParameterDefault", r."ParameterDataType", r."ParameterSql",
                r."ParameterToName", r."ParameterToOperator", "vsto"."IsYes"(r."ExecuteSqlOnSource"),
                r."ParameterColumnExpression", r."ParameterSqlExpression", r."ParameterOverride",
                nullif(r."ParameterOrdinal", '')::smallint, r."Description", "vsto"."IsYes"(r."IsProjectParameter"),
                "vsto"."IsYes"(r."IsNotPersisted"), coalesce("vsto"."IsYes"(r."IsDeleted"), false), now())
            ON CONFLICT ("UID") DO UPDATE SET
                "ConnectionUID" = EXCLUDED."ConnectionUID", "ObjectUID" = EXCLUDED."ObjectUID", "ColumnUID" = EXCLUDED."ColumnUID",
                "ParameterName" = EXCLUDED."ParameterName", "ParameterOperator" = EXCLUDED."ParameterOperator",
                "ParameterDefault" = EXCLUDED."ParameterDefault", "ParameterDataType" = EXCLUDED."ParameterDataType",
                "ParameterSql" = EXCLUDED."ParameterSql", "ParameterToName" = EXCLUDED."ParameterToName",
                "ParameterToOperator" = EXCLUDED."ParameterToOperator", "ExecuteSqlOnSource" = EXCLUDED."ExecuteSqlOnSource",
                "ParameterColumnExpression" = EXCLUDED."ParameterColumnExpression",
                "ParameterSqlExpression" = EXCLUDED."ParameterSqlExpression", "ParameterOverride" = EXCLUDED."ParameterOverride",
                "ParameterOrdinal" = EXCLUDED."ParameterOrdinal", "Description" = EXCLUDED."Description",
                "IsProjectParameter" = EXCLUDED."IsProjectParameter", "IsNotPersisted" = EXCLUDED."IsNotPersisted",
                "IsDeleted" = EXCLUDED."IsDeleted", "RowLastModified" = EXCLUDED."RowLastModified";
        END IF;
        DELETE FROM "vsto"."Parameters" WHERE "id" = r."id";
        applied := applied + 1;
    END LOOP;
    RETURN applied;
END
$$;

-- Attributes (CustomAttributes) -------------------------------------------------------------

CREATE OR REPLACE FUNCTION "vsto"."GetVstoCustomAttributes"(customeruid text, versionname text, showdeleted boolean,
    showexcluded boolean, username text, isusermode boolean)
RETURNS TABLE ("UID" text, "Project" text, "Batch" text, "Connection" text, "Object" text, "ColumnName" text,
    "AttributeKey" text, "AttributeValue" text, "AttributeProperty" text, "Description" text, "IsDeleted" text,
    "RowLastModified" timestamp, "ClonedFromUID" text, "CustomerUID" text, "VersionName" text, "ChangeSet" text,
    "ChangeDate" timestamp, "RowChangeType" text)
LANGUAGE sql STABLE AS $$
    SELECT upper(a."UID"::text), p."Name", b."Name", c."Name", coalesce(o."Schema" || '.', '') || o."Name", col."Name",
           a."AttributeKey", a."AttributeValue", a."AttributeProperty", a."Description", "vsto"."YesNo"(a."IsDeleted"),
           a."RowLastModified", NULL, NULL, NULL, NULL, NULL::timestamp, NULL
    FROM "app"."CustomAttributes" a
    LEFT JOIN "app"."Projects" p ON p."UID" = a."ProjectUID"
    LEFT JOIN "app"."Batches" b ON b."UID" = a."BatchUID"
    LEFT JOIN "app"."Connections" c ON c."UID" = a."ConnectionUID"
    LEFT JOIN "app"."Objects" o ON o."UID" = a."ObjectUID"
    LEFT JOIN "app"."Columns" col ON col."UID" = a."ColumnUID"
    WHERE "vsto"."IsListed"(a."CustomerUID", a."VersionUID", a."IsDeleted", customeruid, versionname, showdeleted)
    ORDER BY a."AttributeKey", p."Name", b."Name", c."Name", o."Schema", o."Name", col."Name"
$$;

CREATE OR REPLACE FUNCTION "vsto"."SetCustomAttributes"(username text, rowlastmodified timestamp, isusermode boolean)
RETURNS integer
LANGUAGE plpgsql AS $$
DECLARE
    r "vsto"."CustomAttributes";
    applied integer := 0;
    version_uid uuid;
BEGIN
    FOR r IN SELECT * FROM "vsto"."CustomAttributes" ORDER BY "id" LOOP
        version_uid := "vsto"."VersionUID"(r."CustomerUID", r."VersionName");
        IF r."RowChangeType" = 'D' THEN
            UPDATE "app"."CustomAttributes" SET "IsDeleted" = true, "RowLastModified" = now() WHERE "UID" = r."UID"::uuid;
        ELSE
            INSERT INTO "app"."CustomAttributes" ("UID", "CustomerUID", "VersionUID", "BatchUID", "ProjectUID",
                "ConnectionUID", "ObjectUID", "ColumnUID", "AttributeKey", "AttributeValue", "AttributeProperty",
                "Description", "IsDeleted", "RowLastModified")
            VALUES (r."UID"::uuid, r."CustomerUID"::uuid, version_uid, "vsto"."SheetUID"('Batches', version_uid, r."Batch"),
                "vsto"."SheetUID"('Projects', version_uid, r."Project"), "vsto"."SheetUID"('Connections', version_uid, r."Connection"),
                "vsto"."SheetObjectUID"(version_uid, r."Connection", r."Object"),
                "vsto"."SheetColumnUID"(version_uid, r."Connection", r."Object", r."ColumnName"),
                r."AttributeKey", r."AttributeValue", r."AttributeProperty", r."Description",
                coalesce("vsto"."IsYes"(r."IsDeleted"), false), now())
            ON CONFLICT ("UID") DO UPDATE SET
                "BatchUID" = EXCLUDED."BatchUID", "ProjectUID" = EXCLUDED."ProjectUID", "ConnectionUID" = EXCLUDED."ConnectionUID",
                "ObjectUID" = EXCLUDED."ObjectUID", "ColumnUID" = EXCLUDED."ColumnUID", "AttributeKey" = EXCLUDED."AttributeKey",
                "AttributeValue" = EXCLUDED."AttributeValue", "AttributeProperty" = EXCLUDED."AttributeProperty",
                "Description" = EXCLUDED."Description", "IsDeleted" = EXCLUDED."IsDeleted",
                "RowLastModified" = EXCLUDED."RowLastModified";
        END IF;
        DELETE FROM "vsto"."CustomAttributes" WHERE "id" = r."id";
        applied := applied + 1;
    END LOOP;
    RETURN applied;
END
$$;

-- TestCases ---------------------------------------------------------------------------------

CREATE OR REPLACE FUNCTION "vsto"."GetVstoTestCases"(customeruid text, versionname text, showdeleted boolean,
    showexcluded boolean, username text, isusermode boolean)
RETURNS TABLE ("UID" text, "Project" text, "Batch" text, "Connection" text, "Object" text, "TestName" text,
    "TestAssert" text, "TestConnection" text, "TestResultAssert" text, "TestResultConnection" text,
    "TestExpectedResult" text, "TestResultDataType" text, "TestOperator" text, "TestOrdinal" smallint,
    "TestMessage" text, "TestEnvironment" text, "TestLogResult" boolean, "ObjectInherit" boolean,
    "ExcludeFromBuild" text, "IsDeleted" text, "RowLastModified" timestamp, "ClonedFromUID" text,
    "CustomerUID" text, "VersionName" text, "ChangeSet" text, "ChangeDate" timestamp, "RowChangeType" text)
LANGUAGE sql STABLE AS $$
    SELECT upper(t."UID"::text), p."Name", b."Name", c."Name", coalesce(o."Schema" || '.', '') || o."Name", t."Name",
           t."TestAssert", tc."Name", t."TestResultAssert", trc."Name", t."TestExpectedResult", t."TestResultDataType",
           t."TestOperator", t."TestOrdinal", t."TestMessage", t."TestEnvironment", t."TestLogResult", t."ObjectInherit",
           "vsto"."YesNo"(t."ExcludeFromBuild"), "vsto"."YesNo"(t."IsDeleted"), t."RowLastModified",
           NULL, NULL, NULL, NULL, NULL::timestamp, NULL
    FROM "app"."TestCases" t
    LEFT JOIN "app"."Projects" p ON p."UID" = t."ProjectUID"
    LEFT JOIN "app"."Batches" b ON b."UID" = t."BatchUID"
    LEFT JOIN "app"."Connections" c ON c."UID" = t."ConnectionUID"
    LEFT JOIN "app"."Objects" o ON o."UID" = t."ObjectUID"
    LEFT JOIN "app"."Connections" tc ON tc."UID" = t."TestConnectionUID"
    LEFT JOIN "app"."Connections" trc ON trc."UID" = t."TestResultConnectionUID"
    WHERE "vsto"."IsListed"(t."CustomerUID", t."VersionUID", t."IsDeleted", customeruid, versionname, showdeleted)
    ORDER BY t."TestOrdinal", t."Name"
$$;

CREATE OR REPLACE FUNCTION "vsto"."SetTestCases"(username text, rowlastmodified timestamp, isusermode boolean)
RETURNS integer
LANGUAGE plpgsql AS $$
DECLARE
    r "vsto"."TestCases";
    applied integer := 0;
    version_uid uuid;
BEGIN
    FOR r IN SELECT * FROM "vsto"."TestCases" ORDER BY "id" LOOP
        version_uid := "vsto"."VersionUID"(r."CustomerUID", r."VersionName");
        IF r."RowChangeType" = 'D' THEN
            UPDATE "app"."TestCases" SET "IsDeleted" = true, "RowLastModified" = now() WHERE "UID" = r."UID"::uuid;
        ELSE
            INSERT INTO "app"."TestCases" ("UID", "Name", "CustomerUID", "VersionUID", "BatchUID", "ProjectUID",
                "ConnectionUID", "ObjectUID", "TestAssert", "TestConnectionUID", "TestResultAssert",
                "TestResultConnectionUID", "TestExpectedResult", "TestResultDataType", "TestOperator", "TestOrdinal",
                "TestMessage", "TestEnvironment", "TestLogResult", "ObjectInherit", "ExcludeFromBuild", "IsDeleted",
                "RowLastModified")
            VALUES (r."UID"::uuid, r."TestName", r."CustomerUID"::uuid, version_uid,
                "vsto"."SheetUID"('Batches', version_uid, r."Batch"), "vsto"."SheetUID"('Projects', version_uid, r."Project"),
                "vsto"."SheetUID"('Connections', version_uid, r."Connection"),
                "vsto"."SheetObjectUID"(version_uid, r."Connection", r."Object"), r."TestAssert",
                "vsto"."SheetUID"('Connections', version_uid, r."TestConnection"), r."TestResultAssert",
                "vsto"."SheetUID"('Connections', version_uid, r."TestResultConnection"), r."TestExpectedResult",
                r."TestResultDataType", r."TestOperator", r."TestOrdinal", r."TestMessage", r."TestEnvironment",
                r."TestLogResult", r."ObjectInherit", "vsto"."IsYes"(r."ExcludeFromBuild"),
                coalesce("vsto"."IsYes"(r."IsDeleted"), false), now())
            ON CONFLICT ("UID") DO UPDATE SET
                "Name" = EXCLUDED."Name", "BatchUID" = EXCLUDED."BatchUID", "ProjectUID" = EXCLUDED."ProjectUID",
                "ConnectionUID" = EXCLUDED."ConnectionUID", "ObjectUID" = EXCLUDED."ObjectUID",
                "TestAssert" = EXCLUDED."TestAssert", "TestConnectionUID" = EXCLUDED."TestConnectionUID",
                "TestResultAssert" = EXCLUDED."TestResultAssert", "TestResultConnectionUID" = EXCLUDED."TestResultConnectionUID",
                "TestExpectedResult" = EXCLUDED."TestExpectedResult", "TestResultDataType" = EXCLUDED."TestResultDataType",
                "TestOperator" = EXCLUDED."TestOperator", "TestOrdinal" = EXCLUDED."TestOrdinal",
                "TestMessage" = EXCLUDED."TestMessage", "TestEnvironment" = EXCLUDED."TestEnvironment",
                "TestLogResult" = EXCLUDED."TestLogResult", "ObjectInherit" = EXCLUDED."ObjectInherit",
                "ExcludeFromBuild" = EXCLUDED."ExcludeFromBuild", "IsDeleted" = EXCLUDED."IsDeleted",
                "RowLastModified" = EXCLUDED."RowLastModified";
        END IF;
        DELETE FROM "vsto"."TestCases" WHERE "id" = r."id";
        applied := applied + 1;
    END LOOP;
    RETURN applied;
END
$$;
