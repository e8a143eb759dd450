-- Customer procedures the Excel workbook calls through BindData, as PostgreSQL functions.
-- Applied after Schema.sql.
--
-- app."SetCustomer": the create customer form; creates the customer (UID generated unless given)
-- and returns it. A UID that exists already, or a name the table refuses, raises an error.
-- app."GetCustomerList": the customers the task pane and dialogs list, by name.

CREATE OR REPLACE FUNCTION "app"."SetCustomer"(customername text, customeruid text DEFAULT NULL)
RETURNS TABLE ("CustomerUID" uuid, "CustomerName" text)
LANGUAGE sql AS $$
    INSERT INTO "app"."Customers" ("UID", "Name", "IsActive", "IsDeleted", "RowLastModified")
    VALUES (coalesce(customeruid::uuid, gen_random_uuid()), customername, true, false, now())
    RETURNING "UID", "Name"::text
$$;

CREATE OR REPLACE FUNCTION "app"."GetCustomerList"(includedeleted boolean)
RETURNS TABLE ("CustomerUID" uuid, "CustomerName" text)
LANGUAGE sql STABLE AS $$
    SELECT "UID", "Name"::text
    FROM "app"."Customers"
    WHERE includedeleted OR NOT coalesce("IsDeleted", false)
    ORDER BY "Name"
$$;
