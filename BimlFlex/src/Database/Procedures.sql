-- Procedures of the server that its code calls with EXEC, as PostgreSQL functions (the
-- stand-in for SQL Server). Applied after Schema.sql.
CREATE SCHEMA IF NOT EXISTS "dbo";

-- DataSourcesController.GetVersion: the database's name and the server's version.
CREATE OR REPLACE FUNCTION "dbo"."GetVersion"()
RETURNS TABLE ("DatabaseName" text, "VersionNumber" text)
LANGUAGE sql STABLE AS $$
    SELECT current_database()::text, current_setting('server_version')::text;
$$;
