-- Procedures the Excel workbook calls through BindData, as PostgreSQL functions.
-- Applied after Schema.sql.
--
-- Retrieve: vsto."GetVsto<Sheet>" returns the sheet's rows with the columns of the sheet's staging
-- table (vsto."<Sheet>"), names instead of keys, flags as 'Y'/'N', and the change-tracking
-- columns (CustomerUID, VersionName, ChangeSet, ChangeDate, RowChangeType) last and empty.
-- Publish: the workbook inserts its change set into vsto."<Sheet>"; vsto."Set<Sheet>" applies the
-- staged rows (I and U upsert by UID, D marks deleted) and empties the staging rows it applied.
-- The user-mode arguments are accepted and not used: every user sees the customer's metadata.

CREATE SCHEMA IF NOT EXISTS "vsto";

CREATE OR REPLACE FUNCTION "vsto"."YesNo"(value boolean) RETURNS text
LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE WHEN value THEN 'Y' WHEN NOT value THEN 'N' END
$$;

CREATE OR REPLACE FUNCTION "vsto"."IsYes"(value text) RETURNS boolean
LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE WHEN upper(trim(value)) IN ('Y', 'YES', 'TRUE', '1') THEN true
                WHEN upper(trim(value)) IN ('N', 'NO', 'FALSE', '0') THEN false END
$$;

CREATE OR REPLACE FUNCTION "vsto"."VersionUID"(customeruid text, versionname text) RETURNS uuid
LANGUAGE sql STABLE AS $$
    SELECT "UID" FROM "app"."Versions" WHERE "CustomerUID" = customeruid::uuid AND "Name" = versionname
$$;

-- True for a row of the customer's version, archived rows only when showdeleted.
CREATE OR REPLACE FUNCTION "vsto"."IsListed"(rowcustomeruid uuid, rowversionuid uuid, isdeleted boolean,
    customeruid text, versionname text, showdeleted boolean)
RETURNS boolean LANGUAGE sql STABLE AS $$
    SELECT rowcustomeruid = customeruid::uuid AND rowversionuid = "vsto"."VersionUID"(customeruid, versionname)
       AND (showdeleted OR NOT coalesce(isdeleted, false))
$$;

-- Connections -------------------------------------------------------------------------------

CREATE OR REPLACE FUNCTION "vsto"."GetVstoConnections"(customeruid text, versionname text, showdeleted boolean,
    showexcluded boolean, username text, isusermode boolean, isuserconnectionmode boolean)
RETURNS TABLE ("UID" text, "Connection" text, "ConnectionString" text, "Catalog" text, "ConnectionType" text,
    "SystemType" text, "IntegrationStage" text, "RecordSource" text, "FilePath" text, "FilePattern" text,
    "PersistHistory" text, "NoOfThreads" text, "ExcludeFromModel" text, "DataSource" text, "Provider" text,
    "OleDbConnection" text, "AdoNetConnection" text, "Description" text, "IsDeleted" text,
    "RowLastModified" timestamp, "ClonedFromUID" text, "CustomerUID" text, "VersionName" text,
    "ChangeSet" text, "ChangeDate" timestamp, "RowChangeType" text)
LANGUAGE sql STABLE AS $$
    SELECT upper(c."UID"::text), c."Name", c."ConnectionString", c."Catalog", ct."Code", st."Code", i."Code",
           c."RecordSource", c."FilePath", c."FilePattern", "vsto"."YesNo"(c."PersistHistory"), c."NoOfThreads"::text,
           "vsto"."YesNo"(c."ExcludeFromModel"), c."DataSource", c."Provider", o."Name", a."Name", c."Description",
           "vsto"."YesNo"(c."IsDeleted"), c."RowLastModified", NULL, NULL, NULL, NULL, NULL::timestamp, NULL
    FROM "app"."Connections" c
    JOIN "meta"."ConnectionType" ct ON ct."Id" = c."ConnectionTypeId"
    JOIN "meta"."SystemType" st ON st."Id" = c."SystemTypeId"
    JOIN "meta"."IntegrationStage" i ON i."Id" = c."IntegrationStageId"
    LEFT JOIN "app"."Connections" o ON o."UID" = c."OleDbConnectionUID"
    LEFT JOIN "app"."Connections" a ON a."UID" = c."AdoNetConnectionUID"
    WHERE "vsto"."IsListed"(c."CustomerUID", c."VersionUID", c."IsDeleted", customeruid, versionname, showdeleted)
      AND (showexcluded OR NOT coalesce(c."ExcludeFromModel", false))
    ORDER BY c."Name"
$$;

CREATE OR REPLACE FUNCTION "vsto"."SetConnections"(username text, rowlastmodified timestamp, isusermode boolean)
RETURNS integer
LANGUAGE plpgsql AS $$
DECLARE
    r "vsto"."Connections";
    applied integer := 0;
    version_uid uuid;
BEGIN
    FOR r IN SELECT * FROM "vsto"."Connections" ORDER BY "id" LOOP
        version_uid := "vsto"."VersionUID"(r."CustomerUID", r."VersionName");
        IF r."RowChangeType" = 'D' THEN
            UPDATE "app"."Connections" SET "IsDeleted" = true, "RowLastModified" = now()
            WHERE "UID" = r."UID"::uuid;
        ELSE
            INSERT INTO "app"."Connections" ("UID", "Name", "CustomerUID", "VersionUID", "SystemTypeId",
                "ConnectionTypeId", "IntegrationStageId", "ConnectionString", "Catalog", "PersistHistory",
                "DataSource", "OleDbConnectionUID", "AdoNetConnectionUID", "RecordSource", "FilePattern", "FilePath",
                "NoOfThreads", "Provider", "ExcludeFromModel", "Description", "IsDeleted", "RowLastModified")
            VALUES (r."UID"::uuid, r."Connection", r."CustomerUID"::uuid, version_uid,
                (SELECT "Id" FROM "meta"."SystemType" WHERE "Code" = r."SystemType"),
                (SELECT "Id" FROM "meta"."ConnectionType" WHERE "Code" = r."ConnectionType"),
                (SELECT "Id" FROM "meta"."IntegrationStage" WHERE "Code" = r."IntegrationStage"),
                r."ConnectionString", r."Catalog", "vsto"."IsYes"(r."PersistHistory"), r."DataSource",
                (SELECT "UID" FROM "app"."Connections" WHERE "Name" = r."OleDbConnection" AND "VersionUID" = version_uid),
                (SELECT "UID" FROM "app"."Connections" WHERE "Name" = r."AdoNetConnection" AND "VersionUID" = version_uid),
                r."RecordSource", r."FilePattern", r."FilePath", nullif(r."NoOfThreads", '')::smallint, r."Provider",
                "vsto"."IsYes"(r."ExcludeFromModel"), r."Description", coalesce("vsto"."IsYes"(r."IsDeleted"), false), now())
            ON CONFLICT ("UID") DO UPDATE SET
                "Name" = EXCLUDED."Name", "SystemTypeId" = EXCLUDED."SystemTypeId",
                "ConnectionTypeId" = EXCLUDED."ConnectionTypeId", "IntegrationStageId" = EXCLUDED."IntegrationStageId",
                "ConnectionString" = EXCLUDED."ConnectionString", "Catalog" = EXCLUDED."Catalog",
                "PersistHistory" = EXCLUDED."PersistHistory", "DataSource" = EXCLUDED."DataSource",
                "OleDbConnectionUID" = EXCLUDED."OleDbConnectionUID", "AdoNetConnectionUID" = EXCLUDED."AdoNetConnectionUID",
                "RecordSource" = EXCLUDED."RecordSource", "FilePattern" = EXCLUDED."FilePattern",
                "FilePath" = EXCLUDED."FilePath", "NoOfThreads" = EXCLUDED."NoOfThreads", "Provider" = EXCLUDED."Provider",
                "ExcludeFromModel" = EXCLUDED."ExcludeFromModel", "Description" = EXCLUDED."Description",
                "IsDeleted" = EXCLUDED."IsDeleted", "RowLastModified" = EXCLUDED."RowLastModified";
        END IF;
        DELETE FROM "vsto"."Connections" WHERE "id" = r."id";
        applied := applied + 1;
    END LOOP;
    RETURN applied;
END
$$;

-- Projects ----------------------------------------------------------------------------------

CREATE OR REPLACE FUNCTION "vsto"."GetVstoProjects"(customeruid text, versionname text, showdeleted boolean,
    showexcluded boolean, username text, isusermode boolean)
RETURNS TABLE ("UID" text, "Project" text, "ParentProject" text, "SourceConnection" text, "StageConnection" text,
    "PersistentStageConnection" text, "TargetStageConnection" text, "TargetConnection" text, "Batch" text,
    "IntegrationTemplate" text, "ExcludeFromModel" text, "Description" text, "IsDeleted" text,
    "RowLastModified" timestamp, "ClonedFromUID" text, "CustomerUID" text, "VersionName" text,
    "ChangeSet" text, "ChangeDate" timestamp, "RowChangeType" text)
LANGUAGE sql STABLE AS $$
    SELECT upper(p."UID"::text), p."Name", pp."Name", sc."Name", stc."Name", psc."Name", tsc."Name", tc."Name",
           b."Name", it."Code", "vsto"."YesNo"(p."ExcludeFromModel"), p."Description", "vsto"."YesNo"(p."IsDeleted"),
           p."RowLastModified", NULL, NULL, NULL, NULL, NULL::timestamp, NULL
    FROM "app"."Projects" p
    JOIN "meta"."IntegrationTemplate" it ON it."Id" = p."IntegrationTemplateId"
    LEFT JOIN "app"."Projects" pp ON pp."UID" = p."ParentProjectUID"
    LEFT JOIN "app"."Connections" sc ON sc."UID" = p."SourceConnectionUID"
    LEFT JOIN "app"."Connections" stc ON stc."UID" = p."StageConnectionUID"
    LEFT JOIN "app"."Connections" psc ON psc."UID" = p."PersistentStageConnectionUID"
    LEFT JOIN "app"."Connections" tsc ON tsc."UID" = p."TargetStageConnectionUID"
    LEFT JOIN "app"."Connections" tc ON tc."UID" = p."TargetConnectionUID"
    LEFT JOIN "app"."Batches" b ON b."UID" = p."BatchUID"
    WHERE "vsto"."IsListed"(p."CustomerUID", p."VersionUID", p."IsDeleted", customeruid, versionname, showdeleted)
      AND (showexcluded OR NOT coalesce(p."ExcludeFromModel", false))
    ORDER BY p."Name"
$$;

-- Objects -----------------------------------------------------------------------------------

CREATE OR REPLACE FUNCTION "vsto"."GetVstoObjects"(customeruid text, versionname text, showdeleted boolean,
    showexcluded boolean, username text, isusermode boolean)
RETURNS TABLE ("UID" text, "Project" text, "Connection" text, "Schema" text, "ObjectName" text, "ObjectType" text,
    "IsNotPersistent" text, "ExcludeFromBuild" text, "ExcludeFromModel" text, "ExcludeFromValidation" text,
    "SourceCreateSql" text, "CreateSql" text, "OverrideSql" text, "FromSql" text, "JoinSql" text, "WhereSql" text,
    "ObjectAlias" text, "SelectBySql" text, "GroupBySql" text, "OrderBySql" text, "ModelOverrideName" text,
    "ModelOverrideShortName" text, "ModelGrouping" text, "ModelObjectType" text, "InheritFromObject" text,
    "SameAsInherited" text, "UseInheritedName" text, "DependOnObject" text, "IsColumnNamesInFirstDataRow" text,
    "FlatFileType" text, "DataRowsToSkip" text, "TextQualifer" text, "RowDelimiter" text, "ColumnDelimiter" text,
    "LastColumnDelimiter" text, "CodePage" text, "IsUnicode" text, "FriendlyName" text, "Description" text,
    "Comments" text, "UseOwnThread" text, "NoOfThreads" text, "IsDeleted" text, "RowLastModified" timestamp,
    "ClonedFromUID" text, "CustomerUID" text, "VersionName" text, "ChangeSet" text, "ChangeDate" timestamp,
    "RowChangeType" text)
LANGUAGE sql STABLE AS $$
    SELECT upper(o."UID"::text), p."Name", c."Name", o."Schema", o."Name", ot."Code",
           "vsto"."YesNo"(o."IsNotPersistent"), "vsto"."YesNo"(o."ExcludeFromBuild"), "vsto"."YesNo"(o."ExcludeFromModel"),
           "vsto"."YesNo"(o."ExcludeFromValidation"), o."SourceCreateSql", o."CreateSql", o."OverrideSql", o."FromSql",
           o."JoinSql", o."WhereSql", o."ObjectAlias", o."SelectBySql", o."GroupBySql", o."OrderBySql",
           o."ModelOverrideName", o."ModelOverrideShortName", o."ModelGrouping", mot."Code",
           coalesce(io."Schema" || '.', '') || io."Name", "vsto"."YesNo"(o."SameAsInherited"),
           "vsto"."YesNo"(o."UseInheritedName"), coalesce(d."Schema" || '.', '') || d."Name",
           "vsto"."YesNo"(o."IsColumnNamesInFirstDataRow"), o."FlatFileType", o."DataRowsToSkip"::text,
           o."TextQualifer", o."RowDelimiter", o."ColumnDelimiter", o."LastColumnDelimiter", o."CodePage",
           "vsto"."YesNo"(o."IsUnicode"), o."FriendlyName", o."Description", o."Comments", "vsto"."YesNo"(o."UseOwnThread"),
           o."NoOfThreads"::text, "vsto"."YesNo"(o."IsDeleted"), o."RowLastModified", upper(o."ClonedFromUID"::text),
           NULL, NULL, NULL, NULL::timestamp, NULL
    FROM "app"."Objects" o
    JOIN "app"."Projects" p ON p."UID" = o."ProjectUID"
    JOIN "app"."Connections" c ON c."UID" = o."ConnectionUID"
    JOIN "meta"."ObjectType" ot ON ot."Id" = o."ObjectTypeId"
    LEFT JOIN "meta"."ObjectType" mot ON mot."Id" = o."ModelObjectTypeId"
    LEFT JOIN "app"."Objects" io ON io."UID" = o."InheritFromObjectUID"
    LEFT JOIN "app"."Objects" d ON d."UID" = o."DependOnObjectUID"
    WHERE "vsto"."IsListed"(o."CustomerUID", o."VersionUID", o."IsDeleted", customeruid, versionname, showdeleted)
      AND (showexcluded OR NOT coalesce(o."ExcludeFromModel", false))
    ORDER BY c."Name", o."Schema", o."Name"
$$;

CREATE OR REPLACE FUNCTION "vsto"."SetProjects"(username text, rowlastmodified timestamp, isusermode boolean)
RETURNS integer
LANGUAGE plpgsql AS $$
DECLARE
    r "vsto"."Projects";
    applied integer := 0;
    version_uid uuid;
BEGIN
    FOR r IN SELECT * FROM "vsto"."Projects" ORDER BY "id" LOOP
        version_uid := "vsto"."VersionUID"(r."CustomerUID", r."VersionName");
        IF r."RowChangeType" = 'D' THEN
            UPDATE "app"."Projects" SET "IsDeleted" = true, "RowLastModified" = now() WHERE "UID" = r."UID"::uuid;
        ELSE
            INSERT INTO "app"."Projects" ("UID", "Name", "CustomerUID", "VersionUID", "ParentProjectUID",
                "SourceConnectionUID", "StageConnectionUID", "PersistentStageConnectionUID", "TargetStageConnectionUID",
                "TargetConnectionUID", "BatchUID", "ExcludeFromModel", "IntegrationTemplateId", "Description",
                "IsDeleted", "RowLastModified")
            VALUES (r."UID"::uuid, r."Project", r."CustomerUID"::uuid, version_uid,
                (SELECT "UID" FROM "app"."Projects" WHERE "Name" = r."ParentProject" AND "VersionUID" = version_uid),
                (SELECT "UID" FROM "app"."Connections" WHERE "Name" = r."SourceConnection" AND "VersionUID" = version_uid),
                (SELECT "UID" FROM "app"."Connections" WHERE "Name" = r."StageConnection" AND "VersionUID" = version_uid),
                (SELECT "UID" FROM "app"."Connections" WHERE "Name" = r."PersistentStageConnection" AND "VersionUID" = version_uid),
                (SELECT "UID" FROM "app"."Connections" WHERE "Name" = r."TargetStageConnection" AND "VersionUID" = version_uid),
                (SELECT "UID" FROM "app"."Connections" WHERE "Name" = r."TargetConnection" AND "VersionUID" = version_uid),
                (SELECT "UID" FROM "app"."Batches" WHERE "Name" = r."Batch" AND "VersionUID" = version_uid),
                "vsto"."IsYes"(r."ExcludeFromModel"),
                (SELECT "Id" FROM "meta"."IntegrationTemplate" WHERE "Code" = r."IntegrationTemplate"),
                r."Description", coalesce("vsto"."IsYes"(r."IsDeleted"), false), now())
            ON CONFLICT ("UID") DO UPDATE SET
                "Name" = EXCLUDED."Name", "ParentProjectUID" = EXCLUDED."ParentProjectUID",
                "SourceConnectionUID" = EXCLUDED."SourceConnectionUID", "StageConnectionUID" = EXCLUDED."StageConnectionUID",
                "PersistentStageConnectionUID" = EXCLUDED."PersistentStageConnectionUID",
                "TargetStageConnectionUID" = EXCLUDED."TargetStageConnectionUID",
                "TargetConnectionUID" = EXCLUDED."TargetConnectionUID", "BatchUID" = EXCLUDED."BatchUID",
                "ExcludeFromModel" = EXCLUDED."ExcludeFromModel", "IntegrationTemplateId" = EXCLUDED."IntegrationTemplateId",
                "Description" = EXCLUDED."Description", "IsDeleted" = EXCLUDED."IsDeleted",
                "RowLastModified" = EXCLUDED."RowLastModified";
        END IF;
        DELETE FROM "vsto"."Projects" WHERE "id" = r."id";
        applied := applied + 1;
    END LOOP;
    RETURN applied;
END
$$;

CREATE OR REPLACE FUNCTION "vsto"."SetObjects"(username text, rowlastmodified timestamp, isusermode boolean)
RETURNS integer
LANGUAGE plpgsql AS $$
DECLARE
    r "vsto"."Objects";
    applied integer := 0;
    version_uid uuid;
BEGIN
    FOR r IN SELECT * FROM "vsto"."Objects" ORDER BY "id" LOOP
        version_uid := "vsto"."VersionUID"(r."CustomerUID", r."VersionName");
        IF r."RowChangeType" = 'D' THEN
            UPDATE "app"."Objects" SET "IsDeleted" = true, "RowLastModified" = now() WHERE "UID" = r."UID"::uuid;
        ELSE
            INSERT INTO "app"."Objects" ("UID", "Name", "Schema", "CustomerUID", "VersionUID", "ProjectUID",
                "ConnectionUID", "ObjectTypeId", "ModelObjectTypeId", "IsNotPersistent", "ExcludeFromBuild",
                "ExcludeFromModel", "ExcludeFromValidation", "SourceCreateSql", "CreateSql", "OverrideSql", "FromSql",
                "JoinSql", "WhereSql", "ObjectAlias", "SelectBySql", "GroupBySql", "OrderBySql", "ModelOverrideName",
                "ModelOverrideShortName", "ModelGrouping", "SameAsInherited", "UseInheritedName",
                "IsColumnNamesInFirstDataRow", "FlatFileType", "DataRowsToSkip", "TextQualifer", "RowDelimiter",
                "ColumnDelimiter", "LastColumnDelimiter", "CodePage", "IsUnicode", "FriendlyName", "Description",
                "Comments", "UseOwnThread", "NoOfThreads", "IsDeleted", "RowLastModified")
            VALUES (r."UID"::uuid, r."ObjectName", r."Schema", r."CustomerUID"::uuid, version_uid,
                (SELECT "UID" FROM "app"."Projects" WHERE "Name" = r."Project" AND "VersionUID" = version_uid),
                (SELECT "UID" FROM "app"."Connections" WHERE "Name" = r."Connection" AND "VersionUID" = version_uid),
                (SELECT "Id" FROM "meta"."ObjectType" WHERE "Code" = r."ObjectType"),
                (SELECT "Id" FROM "meta"."ObjectType" WHERE "Code" = r."ModelObjectType"),
                "vsto"."IsYes"(r."IsNotPersistent"), "vsto"."IsYes"(r."ExcludeFromBuild"), "vsto"."IsYes"(r."ExcludeFromModel"),
                "vsto"."IsYes"(r."ExcludeFromValidation"), r."SourceCreateSql", r."CreateSql", r."OverrideSql", r."FromSql",
                r."JoinSql", r."WhereSql", r."ObjectAlias", r."SelectBySql", r."GroupBySql", r."OrderBySql",
                r."ModelOverrideName", r."ModelOverrideShortName", r."ModelGrouping", "vsto"."IsYes"(r."SameAsInherited"),
                "vsto"."IsYes"(r."UseInheritedName"), "vsto"."IsYes"(r."IsColumnNamesInFirstDataRow"), r."FlatFileType",
                nullif(r."DataRowsToSkip", '')::smallint, r."TextQualifer", r."RowDelimiter", r."ColumnDelimiter",
                r."LastColumnDelimiter", r."CodePage", "vsto"."IsYes"(r."IsUnicode"), r."FriendlyName", r."Description",
                r."Comments", "vsto"."IsYes"(r."UseOwnThread"), nullif(r."NoOfThreads", '')::smallint,
                coalesce("vsto"."IsYes"(r."IsDeleted"), false), now())
            ON CONFLICT ("UID") DO UPDATE SET
                "Name" = EXCLUDED."Name", "Schema" = EXCLUDED."Schema", "ProjectUID" = EXCLUDED."ProjectUID",
                "ConnectionUID" = EXCLUDED."ConnectionUID", "ObjectTypeId" = EXCLUDED."ObjectTypeId",
                "ModelObjectTypeId" = EXCLUDED."ModelObjectTypeId", "IsNotPersistent" = EXCLUDED."IsNotPersistent",
                "ExcludeFromBuild" = EXCLUDED."ExcludeFromBuild", "ExcludeFromModel" = EXCLUDED."ExcludeFromModel",
                "ExcludeFromValidation" = EXCLUDED."ExcludeFromValidation", "SourceCreateSql" = EXCLUDED."SourceCreateSql",
                "CreateSql" = EXCLUDED."CreateSql", "OverrideSql" = EXCLUDED."OverrideSql", "FromSql" = EXCLUDED."FromSql",
                "JoinSql" = EXCLUDED."JoinSql", "WhereSql" = EXCLUDED."WhereSql", "ObjectAlias" = EXCLUDED."ObjectAlias",
                "SelectBySql" = EXCLUDED."SelectBySql", "GroupBySql" = EXCLUDED."GroupBySql", "OrderBySql" = EXCLUDED."OrderBySql",
                "ModelOverrideName" = EXCLUDED."ModelOverrideName", "ModelOverrideShortName" = EXCLUDED."ModelOverrideShortName",
                "ModelGrouping" = EXCLUDED."ModelGrouping", "SameAsInherited" = EXCLUDED."SameAsInherited",
                "UseInheritedName" = EXCLUDED."UseInheritedName", "IsColumnNamesInFirstDataRow" = EXCLUDED."IsColumnNamesInFirstDataRow",
                "FlatFileType" = EXCLUDED."FlatFileType", "DataRowsToSkip" = EXCLUDED."DataRowsToSkip",
                "TextQualifer" = EXCLUDED."TextQualifer", "RowDelimiter" = EXCLUDED."RowDelimiter",
                "ColumnDelimiter" = EXCLUDED."ColumnDelimiter", "LastColumnDelimiter" = EXCLUDED."LastColumnDelimiter",
                "CodePage" = EXCLUDED."CodePage", "IsUnicode" = EXCLUDED."IsUnicode", "FriendlyName" = EXCLUDED."FriendlyName",
                "Description" = EXCLUDED."Description", "Comments" = EXCLUDED."Comments", "UseOwnThread" = EXCLUDED."UseOwnThread",
                "NoOfThreads" = EXCLUDED."NoOfThreads", "IsDeleted" = EXCLUDED."IsDeleted",
                "RowLastModified" = EXCLUDED."RowLastModified";
        END IF;
        DELETE FROM "vsto"."Objects" WHERE "id" = r."id";
        applied := applied + 1;
    END LOOP;
    RETURN applied;
END
$$;
