-- Part of the stand-in for SQL Server: what the application's T-SQL reads from a database beside
-- its tables, in SQL Server's shape, for a PostgreSQL database that the server reads as a data
-- source (DataSources' GetSchema). Apply it to that database:
--   psql -d <database> -f stubs/EntityFramework.PostgreSql/SqlServer.sql
-- The provider reads INFORMATION_SCHEMA.<view> in T-SQL as the schema "INFORMATION_SCHEMA" below,
-- whose views name the types as SQL Server does.

-- 'a' + 'b' concatenates text.
CREATE OR REPLACE FUNCTION public.sqlserver_concat(text, text) RETURNS text
    LANGUAGE sql IMMUTABLE AS 'SELECT $1 || $2';
DROP OPERATOR IF EXISTS public.+ (text, text);
CREATE OPERATOR public.+ (LEFTARG = text, RIGHTARG = text, FUNCTION = public.sqlserver_concat);

-- OBJECT_ID('schema.table'): the table's id, names compared without regard to case.
CREATE OR REPLACE FUNCTION public.object_id(name text) RETURNS integer
    LANGUAGE sql STABLE AS $$
    SELECT c.oid::integer FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace
    WHERE lower(n.nspname || '.' || c.relname) = lower(name) OR lower(c.relname) = lower(name)
    ORDER BY lower(n.nspname || '.' || c.relname) = lower(name) DESC LIMIT 1 $$;

-- COLUMNPROPERTY(id, column, 'IsIdentity' | 'IsComputed'): 1 or 0, null for an unknown column.
CREATE OR REPLACE FUNCTION public.columnproperty(id integer, column_name text, property text) RETURNS integer
    LANGUAGE sql STABLE AS $$
    SELECT CASE lower(property)
        WHEN 'isidentity' THEN (a.attidentity <> '' OR coalesce(pg_get_expr(d.adbin, d.adrelid), '') LIKE 'nextval(%')::integer
        WHEN 'iscomputed' THEN (a.attgenerated <> '')::integer END
    FROM pg_attribute a LEFT JOIN pg_attrdef d ON d.adrelid = a.attrelid AND d.adnum = a.attnum
    WHERE a.attrelid = id::oid AND a.attname = column_name AND NOT a.attisdropped $$;

CREATE SCHEMA IF NOT EXISTS "INFORMATION_SCHEMA";

CREATE OR REPLACE VIEW "INFORMATION_SCHEMA".columns AS
SELECT c.table_catalog::text, c.table_schema::text, c.table_name::text, c.column_name::text,
    c.ordinal_position::integer, c.column_default::text, c.is_nullable::text,
    CASE c.data_type
        WHEN 'integer' THEN 'int' WHEN 'boolean' THEN 'bit' WHEN 'character varying' THEN 'nvarchar'
        WHEN 'character' THEN 'nchar' WHEN 'text' THEN 'nvarchar' WHEN 'numeric' THEN 'decimal'
        WHEN 'double precision' THEN 'float' WHEN 'uuid' THEN 'uniqueidentifier' WHEN 'bytea' THEN 'varbinary'
        WHEN 'timestamp without time zone' THEN 'datetime2' WHEN 'timestamp with time zone' THEN 'datetimeoffset'
        WHEN 'time without time zone' THEN 'time' ELSE c.data_type::text END AS data_type,
    CASE WHEN c.data_type = 'text' THEN -1 ELSE c.character_maximum_length::integer END AS character_maximum_length,
    c.character_octet_length::integer, c.numeric_precision::smallint, c.numeric_scale::integer
FROM information_schema.columns c;

CREATE OR REPLACE VIEW "INFORMATION_SCHEMA".table_constraints AS SELECT * FROM information_schema.table_constraints;
CREATE OR REPLACE VIEW "INFORMATION_SCHEMA".constraint_column_usage AS SELECT * FROM information_schema.constraint_column_usage;
CREATE OR REPLACE VIEW "INFORMATION_SCHEMA".referential_constraints AS SELECT * FROM information_schema.referential_constraints;
CREATE OR REPLACE VIEW "INFORMATION_SCHEMA".key_column_usage AS SELECT * FROM information_schema.key_column_usage;
