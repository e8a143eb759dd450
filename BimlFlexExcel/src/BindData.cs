using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

using Npgsql;

namespace BimlFlexExcel
{
    /// <summary>
    /// The workbook's data path to the metadata database (PostgreSQL, standing in for SQL Server)
    /// with plain ADO.NET. The connection string is the one the settings build (SQL Server keys:
    /// Data Source, Initial Catalog, User ID, Password); stored procedures are PostgreSQL functions
    /// of the same schema and name, called with their parameters by name.
    /// </summary>
    public static class BindData
    {
        public static string ConnectionString { get; set; }

        /// <summary>The settings' connection string in Npgsql's keys.</summary>
        internal static string GetNpgsqlConnectionString()
        {
            if (string.IsNullOrEmpty(ConnectionString))
            {
                throw new InvalidOperationException("No metadata connection is configured.");
            }

            var source = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
            string Get(string key) => source.TryGetValue(key, out var value) ? value?.ToString() : null;

            var dataSource = (Get("Data Source") ?? string.Empty).Split(',');
            if (string.IsNullOrWhiteSpace(dataSource[0]))
            {
                throw new InvalidOperationException("The metadata connection names no server.");
            }

            var target = new NpgsqlConnectionStringBuilder
            {
                Host = dataSource[0] == "." ? "127.0.0.1" : dataSource[0],
                Database = Get("Initial Catalog"),
                Username = Get("User ID"),
                Password = Get("Password"),
            };

            if (dataSource.Length > 1)
            {
                target.Port = int.Parse(dataSource[1]);
            }

            return target.ConnectionString;
        }

        /// <summary>Runs a procedure and returns its result set.</summary>
        public static DataTable ExecuteStoredProcedure(string procedureName, Dictionary<string, object> parameters)
        {
            return ExecuteStoredProcedure(procedureName, parameters, false, true);
        }

        /// <summary>
        /// Runs a procedure. With useTransaction its work is committed only if it completes; with
        /// returnResult its result set is returned, else null. Errors are thrown to the caller.
        /// </summary>
        public static DataTable ExecuteStoredProcedure(string procedureName, Dictionary<string, object> parameters, bool useTransaction, bool returnResult)
        {
            using (var connection = new NpgsqlConnection(GetNpgsqlConnectionString()))
            {
                connection.Open();

                using (var transaction = useTransaction ? connection.BeginTransaction() : null)
                using (var command = new NpgsqlCommand(GetFunctionCall(procedureName, parameters), connection, transaction))
                {
                    foreach (var parameter in parameters)
                    {
                        command.Parameters.AddWithValue(GetParameterName(parameter.Key), parameter.Value ?? DBNull.Value);
                    }

                    var result = new DataTable(procedureName.Split('.').Last().Trim('[', ']'));
                    using (var reader = command.ExecuteReader())
                    {
                        result.Load(reader);
                    }

                    transaction?.Commit();
                    return returnResult ? result : null;
                }
            }
        }

        /// <summary>Adds the rows of the table to a table of the database, by column name.</summary>
        public static void InsertRows(string tableName, DataTable rows)
        {
            var columns = rows.Columns.Cast<DataColumn>().ToList();
            var sql = $"INSERT INTO {QuoteName(tableName)} ({string.Join(", ", columns.Select(i => "\"" + i.ColumnName + "\""))}) "
                + $"VALUES ({string.Join(", ", columns.Select((i, n) => "@p" + n))})";

            using (var connection = new NpgsqlConnection(GetNpgsqlConnectionString()))
            {
                connection.Open();

                using (var transaction = connection.BeginTransaction())
                {
                    foreach (DataRow row in rows.Rows)
                    {
                        using (var command = new NpgsqlCommand(sql, connection, transaction))
                        {
                            for (var n = 0; n < columns.Count; n++)
                            {
                                var value = row[n];
                                var asText = !(value is DateTime || value is DBNull);
                                var parameter = command.Parameters.AddWithValue("p" + n, asText ? value.ToString() : value);

                                // Text goes untyped, so the server reads it as the column's type (a number, a flag).
                                if (asText) parameter.NpgsqlDbType = NpgsqlTypes.NpgsqlDbType.Unknown;
                            }

                            command.ExecuteNonQuery();
                        }
                    }

                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Creates a customer from the create customer form's parameters (@CustomerName and, when
        /// not generated, @CustomerUID). False when the database refused it.
        /// </summary>
        public static bool CreateNewCustomer(Dictionary<string, string> parameters)
        {
            try
            {
                var result = ExecuteStoredProcedure("app.SetCustomer", parameters.ToDictionary(i => i.Key, i => (object)i.Value), true, true);
                return result != null && result.Rows.Count > 0;
            }
            catch (DbException)
            {
                return false;
            }
        }

        private static string GetFunctionCall(string procedureName, Dictionary<string, object> parameters)
        {
            var arguments = parameters.Keys.Select(i => GetParameterName(i) + " => @" + GetParameterName(i));
            return $"SELECT * FROM {QuoteName(procedureName)}({string.Join(", ", arguments)})";
        }

        /// <summary>[schema].[name] or schema.name, quoted for PostgreSQL.</summary>
        private static string QuoteName(string name)
        {
            return string.Join(".", name.Split('.').Select(i => "\"" + i.Trim('[', ']') + "\""));
        }

        /// <summary>SQL Server's @Name becomes the function's lower-case parameter name.</summary>
        private static string GetParameterName(string name)
        {
            return name.TrimStart('@').ToLowerInvariant();
        }
    }
}
