-- Retrieve and publish of the workbook's settings sheets, Configurations, Settings,
-- DataTypeMappings and Versions (Get All Settings / Publish All Settings), as PostgreSQL functions
-- in the conventions of Excel.sql (applied before this file): names and codes instead of keys,
-- flags as 'Y'/'N', numbers as text where the staging table holds text, the change-tracking columns
-- last and empty; Set upserts I and U by UID, marks D deleted and empties the staging rows it
-- applied. The Versions sheet lists every version of the customer, so its retrieve takes no
-- version name. ShowExcluded and the user-mode arguments are accepted and not used.

-- Configurations ----------------------------------------------------------------------------

CREATE OR REPLACE FUNCTION "vsto"."GetVstoConfigurations"(customeruid text, versionname text, showdeleted boolean,
    showexcluded boolean, username text, isusermode boolean)
RETURNS TABLE ("UID" text, "ConfigurationKey" text, "ConfigurationValue" text, "ConfigurationDataType" text,
    "ConfigurationDefault" text, "ConfigurationGrouping" text, "ConfigurationOrder" text, "SqlSourceExpression" text,
    "SqlTargetExpression" text, "SsisDataflowExpression" text, "AdfDataflowExpression" text, "IsNullable" text,
    "StagingAttribute" text, "PersistentStagingAttribute" text, "HubAttribute" text, "SatelliteAttribute" text,
    "LinkAttribute" text, "DimAttribute" text, "FactAttribute" text, "Description" text, "IsDeleted" text,
    "RowLastModified" timestamp, "ClonedFromUID" text, "CustomerUID" text, "VersionName" text,
    "ChangeSet" text, "ChangeDate" timestamp, "RowChangeType" text)
LANGUAGE sql STABLE AS $$
    SELECT upper(c."UID"::text), c."ConfigurationKey", c."ConfigurationValue", c."ConfigurationDataType",
           c."ConfigurationDefault", c."ConfigurationGrouping"::text, c."ConfigurationOrder"::text,
           c."SqlSourceExpression", c."SqlTargetExpression", c."SsisDataflowExpression", c."AdfDataflowExpression",
           "vsto"."YesNo"(c."IsNullable"), stg."Code", psa."Code", hub."Code", sat."Code", lnk."Code", dim."Code",
           fct."Code", c."Description", "vsto"."YesNo"(c."IsDeleted"), c."RowLastModified",
           NULL, NULL, NULL, NULL, NULL::timestamp, NULL
    FROM "app"."Configurations" c
    LEFT JOIN "meta"."ConfigurationAttribute" stg ON stg."Id" = c."StagingAttributeId"
    LEFT JOIN "meta"."ConfigurationAttribute" psa ON psa."Id" = c."PersistentStagingAttributeId"
    LEFT JOIN "meta"."ConfigurationAttribute" hub ON hub."Id" = c."HubAttributeId"
    LEFT JOIN "meta"."ConfigurationAttribute" sat ON sat."Id" = c."SatelliteAttributeId"
    LEFT JOIN "meta"."ConfigurationAttribute" lnk ON lnk."Id" = c."LinkAttributeId"
    LEFT JOIN "meta"."ConfigurationAttribute" dim ON dim."Id" = c."DimAttributeId"
    LEFT JOIN "meta"."ConfigurationAttribute" fct ON fct."Id" = c."FactAttributeId"
    WHERE "vsto"."IsListed"(c."CustomerUID", c."VersionUID", c."IsDeleted", customeruid, versionname, showdeleted)
    ORDER BY c."ConfigurationGrouping", c."ConfigurationOrder", c."ConfigurationKey"
$$;

CREATE OR REPLACE FUNCTION "vsto"."ConfigurationAttributeId"(code text) RETURNS smallint
LANGUAGE sql STABLE AS $$
    SELECT "Id" FROM "meta"."ConfigurationAttribute" WHERE "Code" = code
$$;

CREATE OR REPLACE FUNCTION "vsto"."SetConfigurations"(username text, rowlastmodified timestamp, isusermode boolean)
RETURNS integer
LANGUAGE plpgsql AS $$
DECLARE
    r "vsto"."Configurations";
    applied integer := 0;
BEGIN
    FOR r IN SELECT * FROM "vsto"."Configurations" ORDER BY "id" LOOP
        IF r."RowChangeType" = 'D' THEN
            UPDATE "app"."Configurations" SET "IsDeleted" = true, "RowLastModified" = now() WHERE "UID" = r."UID"::uuid;
        ELSE
            INSERT INTO "app"."Configurations" ("UID", "CustomerUID", "VersionUID", "ConfigurationKey", "ConfigurationValue",
                "ConfigurationDataType", "ConfigurationDefault", "ConfigurationGrouping", "ConfigurationOrder",
                "SqlSourceExpression", "SqlTargetExpression", "SsisDataflowExpression", "AdfDataflowExpression", "IsNullable",
                "StagingAttributeId", "PersistentStagingAttributeId", "HubAttributeId", "SatelliteAttributeId",
                "LinkAttributeId", "DimAttributeId", "FactAttributeId", "Description", "IsDeleted", "RowLastModified")
            VALUES (r."UID"::uuid, r."CustomerUID"::uuid, "vsto"."VersionUID"(r."CustomerUID", r."VersionName"),
                r."ConfigurationKey", r."ConfigurationValue", r."ConfigurationDataType", r."ConfigurationDefault",
                nullif(r."ConfigurationGrouping", '')::smallint, nullif(r."ConfigurationOrder", '')::smallint,
                r."SqlSourceExpression", r."SqlTargetExpression", r."SsisDataflowExpression", r."AdfDataflowExpression",
                "vsto"."IsYes"(r."IsNullable"), "vsto"."ConfigurationAttributeId"(r."StagingAttribute"),
                "vsto"."ConfigurationAttributeId"(r."PersistentStagingAttribute"), "vsto"."ConfigurationAttributeId"(r."HubAttribute"),
                "vsto"."ConfigurationAttributeId"(r."SatelliteAttribute"), "vsto"."ConfigurationAttributeId"(r."LinkAttribute"),
                "vsto"."ConfigurationAttributeId"(r."DimAttribute"), "vsto"."ConfigurationAttributeId"(r."FactAttribute"),
                r."Description", coalesce("vsto"."IsYes"(r."IsDeleted"), false), now())
            ON CONFLICT ("UID") DO UPDATE SET
                "ConfigurationKey" = EXCLUDED."ConfigurationKey", "ConfigurationValue" = EXCLUDED."ConfigurationValue",
                "ConfigurationDataType" = EXCLUDED."ConfigurationDataType", "ConfigurationDefault" = EXCLUDED."ConfigurationDefault",
                "ConfigurationGrouping" = EXCLUDED."ConfigurationGrouping", "ConfigurationOrder" = EXCLUDED."ConfigurationOrder",
                "SqlSourceExpression" = EXCLUDED."SqlSourceExpression", "SqlTargetExpression" = EXCLUDED."SqlTargetExpression",
                "SsisDataflowExpression" = EXCLUDED."SsisDataflowExpression", "AdfDataflowExpression" = EXCLUDED."AdfDataflowExpression",
                "IsNullable" = EXCLUDED."IsNullable", "StagingAttributeId" = EXCLUDED."StagingAttributeId",
                "PersistentStagingAttributeId" = EXCLUDED."PersistentStagingAttributeId", "HubAttributeId" = EXCLUDED."HubAttributeId",
                "SatelliteAttributeId" = EXCLUDED."SatelliteAttributeId", "LinkAttributeId" = EXCLUDED."LinkAttributeId",
                "DimAttributeId" = EXCLUDED."DimAttributeId", "FactAttributeId" = EXCLUDED."FactAttributeId",
                "Description" = EXCLUDED."Description", "IsDeleted" = EXCLUDED."IsDeleted",
                "RowLastModified" = EXCLUDED."RowLastModified";
        END IF;
        DELETE FROM "vsto"."Configurations" WHERE "id" = r."id";
        applied := applied + 1;
    END LOOP;
    RETURN applied;
END
$$;

-- Settings ----------------------------------------------------------------------------------

CREATE OR REPLACE FUNCTION "vsto"."GetVstoSettings"(customeruid text, versionname text, showdeleted boolean,
    showexcluded boolean, username text, isusermode boolean)
RETURNS TABLE ("UID" text, "SettingKey" text, "SettingValue" text, "SettingDataType" text, "SettingDefault" text,
    "SettingDisplayGrouping" text, "SettingDisplayOrder" text, "Description" text, "IsDeleted" text,
    "RowLastModified" timestamp, "ClonedFromUID" text, "CustomerUID" text, "VersionName" text,
    "ChangeSet" text, "ChangeDate" timestamp, "RowChangeType" text)
LANGUAGE sql STABLE AS $$
    SELECT upper(s."UID"::text), s."SettingKey", s."SettingValue", s."SettingDataType", s."SettingDefault",
           s."SettingDisplayGrouping", s."SettingDisplayOrder"::text, s."Description", "vsto"."YesNo"(s."IsDeleted"),
           s."RowLastModified", NULL, NULL, NULL, NULL, NULL::timestamp, NULL
    FROM "app"."Settings" s
    WHERE "vsto"."IsListed"(s."CustomerUID", s."VersionUID", s."IsDeleted", customeruid, versionname, showdeleted)
    ORDER BY s."SettingDisplayGrouping", s."SettingDisplayOrder", s."SettingKey"
$$;

CREATE OR REPLACE FUNCTION "vsto"."SetSettings"(username text, rowlastmodified timestamp, isusermode boolean)
RETURNS integer
LANGUAGE plpgsql AS $$
DECLARE
    r "vsto"."Settings";
    applied integer := 0;
BEGIN
    FOR r IN SELECT * FROM "vsto"."Settings" ORDER BY "id" LOOP
        IF r."RowChangeType" = 'D' THEN
            UPDATE "app"."Settings" SET "IsDeleted" = true, "RowLastModified" = now() WHERE "UID" = r."UID"::uuid;
        ELSE
            INSERT INTO "app"."Settings" ("UID", "CustomerUID", "VersionUID", "SettingKey", "SettingValue", "SettingDataType",
                "SettingDefault", "SettingDisplayGrouping", "SettingDisplayOrder", "Description", "IsDeleted", "RowLastModified")
            VALUES (r."UID"::uuid, r."CustomerUID"::uuid, "vsto"."VersionUID"(r."CustomerUID", r."VersionName"),
                r."SettingKey", r."SettingValue", r."SettingDataType", r."SettingDefault", r."SettingDisplayGrouping",
                nullif(r."SettingDisplayOrder", '')::smallint, r."Description", coalesce("vsto"."IsYes"(r."IsDeleted"), false), now())
            ON CONFLICT ("UID") DO UPDATE SET
                "SettingKey" = EXCLUDED."SettingKey", "SettingValue" = EXCLUDED."SettingValue",
                "SettingDataType" = EXCLUDED."SettingDataType", "SettingDefault" = EXCLUDED."SettingDefault",
                "SettingDisplayGrouping" = EXCLUDED."SettingDisplayGrouping", "SettingDisplayOrder" = EXCLUDED."SettingDisplayOrder",
                "Description" = EXCLUDED."Description", "IsDeleted" = EXCLUDED."IsDeleted",
                "RowLastModified" = EXCLUDED."RowLastModified";
        END IF;
        DELETE FROM "vsto"."Settings" WHERE "id" = r."id";
        applied := applied + 1;
    END LOOP;
    RETURN applied;
END
$$;

-- DataTypeMappings --------------------------------------------------------------------------

CREATE OR REPLACE FUNCTION "vsto"."GetVstoDataTypeMappings"(customeruid text, versionname text, showdeleted boolean,
    showexcluded boolean, username text, isusermode boolean)
RETURNS TABLE ("UID" text, "Mapping" text, "DataType" text, "Length" text, "Precision" text, "Scale" text,
    "Ordinal" smallint, "DefaultValue" text, "SystemType" text, "Connection" text, "SqlSourceExpression" text,
    "SqlTargetExpression" text, "SqlTargetToString" text, "SqlTargetToDataType" text, "SsisDataflowExpression" text,
    "AdfDataflowExpression" text, "ColumnAlias" text, "ConvertSourceType" text, "DataTypeMapping" text,
    "IsMaster" text, "Description" text, "IsDeleted" text, "RowLastModified" timestamp, "ClonedFromUID" text,
    "RowLastDeployed" timestamp, "CustomerUID" text, "VersionName" text, "ChangeSet" text, "ChangeDate" timestamp,
    "RowChangeType" text)
LANGUAGE sql STABLE AS $$
    SELECT upper(d."UID"::text), d."Name", dt."Code", d."Length"::text, d."Precision"::text, d."Scale"::text,
           d."Ordinal", d."DefaultValue", st."Code", c."Name", d."SqlSourceExpression", d."SqlTargetExpression",
           d."SqlTargetToString", d."SqlTargetToDataType", d."SsisDataflowExpression", d."AdfDataflowExpression",
           d."ColumnAlias", "vsto"."YesNo"(d."ConvertSourceType"), m."Name", "vsto"."YesNo"(d."IsMaster"), d."Description",
           "vsto"."YesNo"(d."IsDeleted"), d."RowLastModified", NULL, d."RowLastDeployed",
           NULL, NULL, NULL, NULL::timestamp, NULL
    FROM "app"."DataTypeMappings" d
    JOIN "meta"."DataType" dt ON dt."Id" = d."DataTypeId"
    LEFT JOIN "meta"."SystemType" st ON st."Id" = d."SystemTypeId"
    LEFT JOIN "app"."Connections" c ON c."UID" = d."ConnectionUID"
    LEFT JOIN "app"."DataTypeMappings" m ON m."UID" = d."MappedToDataTypeUID"
    WHERE "vsto"."IsListed"(d."CustomerUID", d."VersionUID", d."IsDeleted", customeruid, versionname, showdeleted)
    ORDER BY d."Name", d."Ordinal"
$$;

CREATE OR REPLACE FUNCTION "vsto"."SetDataTypeMappings"(username text, rowlastmodified timestamp, isusermode boolean)
RETURNS integer
LANGUAGE plpgsql AS $$
DECLARE
    r "vsto"."DataTypeMappings";
    applied integer := 0;
    version_uid uuid;
BEGIN
    FOR r IN SELECT * FROM "vsto"."DataTypeMappings" ORDER BY "id" LOOP
        version_uid := "vsto"."VersionUID"(r."CustomerUID", r."VersionName");
        IF r."RowChangeType" = 'D' THEN
            UPDATE "app"."DataTypeMappings" SET "IsDeleted" = true, "RowLastModified" = now() WHERE "UID" = r."UID"::uuid;
        ELSE
            INSERT INTO "app"."DataTypeMappings" ("UID", "Name", "CustomerUID", "VersionUID", "MappedToDataTypeUID",
                "ConnectionUID", "DataTypeId", "Length", "Precision", "Scale", "Ordinal", "DefaultValue", "SystemTypeId",
                "SqlSourceExpression", "SqlTargetExpression", "SqlTargetToString", "SqlTargetToDataType",
                "SsisDataflowExpression", "AdfDataflowExpression", "ColumnAlias", "Description", "ConvertSourceType",
                "IsMaster", "IsDeleted", "RowLastModified")
            VALUES (r."UID"::uuid, r."Mapping", r."CustomerUID"::uuid, version_uid,
                (SELECT "UID" FROM "app"."DataTypeMappings" WHERE "Name" = r."DataTypeMapping" AND "VersionUID" = version_uid
                 ORDER BY "Ordinal" NULLS LAST LIMIT 1),
                (SELECT "UID" FROM "app"."Connections" WHERE "Name" = r."Connection" AND "VersionUID" = version_uid),
                (SELECT "Id" FROM "meta"."DataType" WHERE "Code" = r."DataType"),
                nullif(r."Length", '')::smallint, nullif(r."Precision", '')::smallint, nullif(r."Scale", '')::smallint,
                r."Ordinal", r."DefaultValue", (SELECT "Id" FROM "meta"."SystemType" WHERE "Code" = r."SystemType"),
                r."SqlSourceExpression", r."SqlTargetExpression", r."SqlTargetToString", r."SqlTargetToDataType",
                r."SsisDataflowExpression", r."AdfDataflowExpression", r."ColumnAlias", r."Description",
                "vsto"."IsYes"(r."ConvertSourceType"), "vsto"."IsYes"(r."IsMaster"),
                coalesce("vsto"."IsYes"(r."IsDeleted"), false), now())
            ON CONFLICT ("UID") DO UPDATE SET
                "Name" = EXCLUDED."Name", "MappedToDataTypeUID" = EXCLUDED."MappedToDataTypeUID",
                "ConnectionUID" = EXCLUDED."ConnectionUID", "DataTypeId" = EXCLUDED."DataTypeId",
                "Length" = EXCLUDED."Length", "Precision" = EXCLUDED."Precision", "Scale" = EXCLUDED."Scale",
                "Ordinal" = EXCLUDED."Ordinal", "DefaultValue" = EXCLUDED."DefaultValue", "SystemTypeId" = EXCLUDED."SystemTypeId",
                "SqlSourceExpression" = EXCLUDED."SqlSourceExpression", "SqlTargetExpression" = EXCLUDED."SqlTargetExpression",
                "SqlTargetToString" = EXCLUDED."SqlTargetToString", "SqlTargetToDataType" = EXCLUDED."SqlTargetToDataType",
                "SsisDataflowExpression" = EXCLUDED."SsisDataflowExpression", "AdfDataflowExpression" = EXCLUDED."AdfDataflowExpression",
                "ColumnAlias" = EXCLUDED."ColumnAlias", "Description" = EXCLUDED."Description",
                "ConvertSourceType" = EXCLUDED."ConvertSourceType", "IsMaster" = EXCLUDED."IsMaster",
                "IsDeleted" = EXCLUDED."IsDeleted", "RowLastModified" = EXCLUDED."RowLastModified";
        END IF;
        DELETE FROM "vsto"."DataTypeMappings" WHERE "id" = r."id";
        applied := applied + 1;
    END LOOP;
    RETURN applied;
END
$$;

-- Versions ----------------------------------------------------------------------------------

CREATE OR REPLACE FUNCTION "vsto"."GetVstoVersions"(customeruid text, showdeleted boolean, showexcluded boolean,
    username text, isusermode boolean)
RETURNS TABLE ("UID" text, "Version" text, "EffectiveFromDate" text, "EffectiveToDate" text, "IsCurrent" text,
    "Comments" text, "LastClonedOn" text, "LastMergedOn" text, "IsDeleted" text, "RowLastModified" timestamp,
    "ClonedFromUID" text, "CustomerUID" text, "VersionName" text, "ChangeSet" text, "ChangeDate" timestamp,
    "RowChangeType" text)
LANGUAGE sql STABLE AS $$
    SELECT upper(v."UID"::text), v."Name", to_char(v."EffectiveFromDate", 'YYYY-MM-DD'),
           to_char(v."EffectiveToDate", 'YYYY-MM-DD'), "vsto"."YesNo"(v."IsCurrent"), v."Comments", NULL, NULL,
           "vsto"."YesNo"(v."IsDeleted"), v."RowLastModified", NULL, NULL, NULL, NULL, NULL::timestamp, NULL
    FROM "app"."Versions" v
    WHERE v."CustomerUID" = customeruid::uuid
      AND (showdeleted OR NOT coalesce(v."IsDeleted", false))
    ORDER BY v."EffectiveFromDate", v."Name"
$$;

CREATE OR REPLACE FUNCTION "vsto"."SetVersions"(username text, rowlastmodified timestamp, isusermode boolean)
RETURNS integer
LANGUAGE plpgsql AS $$
DECLARE
    r "vsto"."Versions";
    applied integer := 0;
BEGIN
    FOR r IN SELECT * FROM "vsto"."Versions" ORDER BY "id" LOOP
        IF r."RowChangeType" = 'D' THEN
            UPDATE "app"."Versions" SET "IsDeleted" = true, "RowLastModified" = now() WHERE "UID" = r."UID"::uuid;
        ELSE
            INSERT INTO "app"."Versions" ("UID", "Name", "CustomerUID", "IsCurrent", "EffectiveFromDate", "EffectiveToDate",
                "Comments", "IsDeleted", "RowLastModified")
            VALUES (r."UID"::uuid, r."Version", r."CustomerUID"::uuid, coalesce("vsto"."IsYes"(r."IsCurrent"), false),
                coalesce(nullif(r."EffectiveFromDate", '')::date, current_date), nullif(r."EffectiveToDate", '')::date,
                r."Comments", coalesce("vsto"."IsYes"(r."IsDeleted"), false), now())
            ON CONFLICT ("UID") DO UPDATE SET
                "Name" = EXCLUDED."Name", "IsCurrent" = EXCLUDED."IsCurrent",
                "EffectiveFromDate" = EXCLUDED."EffectiveFromDate", "EffectiveToDate" = EXCLUDED."EffectiveToDate",
                "Comments" = EXCLUDED."Comments", "IsDeleted" = EXCLUDED."IsDeleted",
                "RowLastModified" = EXCLUDED."RowLastModified";
        END IF;
        DELETE FROM "vsto"."Versions" WHERE "id" = r."id";
        applied := applied + 1;
    END LOOP;
    RETURN applied;
END
$$;
