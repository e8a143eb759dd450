// Part of the stand-in for SQL Server's Entity Framework 6 provider: the command EF and the
// application see. Commands built from EF command trees run as generated. Any other text is taken
// as T-SQL and translated (TSqlTranslator), and parameters of any ADO.NET provider (SqlParameter
// included) are copied to Npgsql parameters; output parameters are written back after the call.
namespace EntityFramework.PostgreSql
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using Npgsql;
    using NpgsqlTypes;

    /// <summary>
    /// Runs an EF or application command on PostgreSQL through Npgsql. Build translates the text
    /// unless it came from a command tree, copies the parameters and keeps the Npgsql command so
    /// Cancel can reach it. The scalar and non-query paths read a function call's first row back
    /// into the output and return parameters.
    /// </summary>
    public sealed class PgCommand : DbCommand, ICloneable
    {
        readonly PgParameterCollection _parameters = new PgParameterCollection();
        NpgsqlCommand _running;

        /// <summary>True for SQL generated from a command tree (PostgreSQL already).</summary>
        internal bool Generated;
        /// <summary>The CLR types EF expects for each result column, when known.</summary>
        internal Type[] ResultTypes;

        public override string CommandText { get; set; } = "";
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public override bool DesignTimeVisible { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbTransaction DbTransaction { get; set; }
        protected override DbParameterCollection DbParameterCollection => _parameters;

        public override void Cancel() => _running?.Cancel();
        /// <summary>
        /// Does nothing here, unlike SqlCommand.Prepare, which prepares the statement on the
        /// server.
        /// </summary>
        public override void Prepare() { }
        /// <summary>
        /// Gives an NpgsqlParameter where SqlCommand gives a SqlParameter.
        /// </summary>
        protected override DbParameter CreateDbParameter() => new NpgsqlParameter();

        public object Clone()
        {
            var c = new PgCommand
            {
                CommandText = CommandText, CommandTimeout = CommandTimeout, CommandType = CommandType,
                Connection = Connection, Transaction = Transaction, Generated = Generated, ResultTypes = ResultTypes,
            };
            foreach (DbParameter p in _parameters)
                c._parameters.Add(p is ICloneable cl ? cl.Clone() : p);
            return c;
        }

        NpgsqlCommand Build(out TSqlTranslator.Plan plan)
        {
            if (!(Connection is PgConnection connection))
                throw new InvalidOperationException("The command has no PostgreSQL connection.");
            plan = Generated ? new TSqlTranslator.Plan { Sql = CommandText } : TSqlTranslator.Translate(CommandText, CommandType, _parameters);
            var cmd = new NpgsqlCommand(plan.Sql, connection.Inner)
            {
                CommandTimeout = CommandTimeout,
                Transaction = (Transaction as PgTransaction)?.Inner,
            };
            foreach (DbParameter p in _parameters)
            {
                if (p.Direction == ParameterDirection.Output || p.Direction == ParameterDirection.ReturnValue) continue;
                cmd.Parameters.Add(ToNpgsql(p));
            }
            _running = cmd;
            return cmd;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            var cmd = Build(out var plan);
            var reader = cmd.ExecuteReader(behavior);
            // The return parameter is always set to 0 as soon as the reader opens, whereas
            // SqlCommand fills return and output parameters from the procedure once its reader is
            // closed.
            if (plan.ReturnParameter != null) plan.ReturnParameter.Value = 0;
            return new PgDataReader(reader, ResultTypes, cmd);
        }

        public override int ExecuteNonQuery()
        {
            using (var cmd = Build(out var plan))
            {
                if (!plan.IsCall) return cmd.ExecuteNonQuery();
                using (var reader = cmd.ExecuteReader()) ReadCallResult(reader, plan);
                return -1;
            }
        }

        public override object ExecuteScalar()
        {
            using (var cmd = Build(out var plan))
            {
                if (!plan.IsCall) return cmd.ExecuteScalar();
                using (var reader = cmd.ExecuteReader()) return ReadCallResult(reader, plan);
            }
        }

        /// <summary>Reads the first row of a function call: the return status and output columns.</summary>
        static object ReadCallResult(NpgsqlDataReader reader, TSqlTranslator.Plan plan)
        {
            object first = null;
            int status = 0;
            if (reader.Read() && reader.FieldCount > 0)
            {
                first = SafeValue(reader, 0);
                if (reader.FieldCount == 1 && (first is int || first is short || first is long))
                    status = Convert.ToInt32(first);
                foreach (var output in plan.Outputs)
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                        if (string.Equals(reader.GetName(i), output.Value, StringComparison.OrdinalIgnoreCase))
                            output.Key.Value = SafeValue(reader, i);
                }
            }
            while (reader.Read()) { }
            if (plan.ReturnParameter != null) plan.ReturnParameter.Value = status;
            return first;
        }

        static object SafeValue(NpgsqlDataReader reader, int i)
        {
            try { return reader.GetValue(i); }
            catch (Exception) { return DBNull.Value; } // a void result
        }

        internal static NpgsqlParameter ToNpgsql(DbParameter p)
        {
            if (p is NpgsqlParameter np) return np.Clone();
            var r = new NpgsqlParameter { ParameterName = p.ParameterName.TrimStart('@', ':') };
            object value = p.Value ?? DBNull.Value;
            // A DataTable is sent as one jsonb value built by TableToJson, not as a structured
            // table-valued parameter the way SqlClient sends it.
            if (value is DataTable table)
            {
                r.NpgsqlDbType = NpgsqlDbType.Jsonb;
                r.Value = TableToJson(table);
                return r;
            }
            if (value is string s && p.Size > 0 && s.Length > p.Size) value = s.Substring(0, p.Size);
            r.Value = PgTypes.ToStore(value);
            switch (p.DbType)
            {
                case DbType.String: case DbType.AnsiString: case DbType.StringFixedLength: case DbType.AnsiStringFixedLength:
                    r.NpgsqlDbType = NpgsqlDbType.Text; break;
                case DbType.Guid: r.NpgsqlDbType = NpgsqlDbType.Uuid; break;
                case DbType.Boolean: r.NpgsqlDbType = NpgsqlDbType.Boolean; break;
                case DbType.Byte: case DbType.Int16: r.NpgsqlDbType = NpgsqlDbType.Smallint; break;
                case DbType.Int32: r.NpgsqlDbType = NpgsqlDbType.Integer; break;
                case DbType.Int64: r.NpgsqlDbType = NpgsqlDbType.Bigint; break;
                case DbType.Decimal: case DbType.Currency: case DbType.VarNumeric: r.NpgsqlDbType = NpgsqlDbType.Numeric; break;
                case DbType.Double: r.NpgsqlDbType = NpgsqlDbType.Double; break;
                case DbType.Single: r.NpgsqlDbType = NpgsqlDbType.Real; break;
                case DbType.DateTime: case DbType.DateTime2: r.NpgsqlDbType = NpgsqlDbType.Timestamp; break;
                case DbType.Date: r.NpgsqlDbType = NpgsqlDbType.Date; break;
                case DbType.Time: r.NpgsqlDbType = NpgsqlDbType.Time; break;
                case DbType.DateTimeOffset: r.NpgsqlDbType = NpgsqlDbType.TimestampTz; break;
                case DbType.Binary: r.NpgsqlDbType = NpgsqlDbType.Bytea; break;
                case DbType.Xml: r.NpgsqlDbType = NpgsqlDbType.Text; break;
                default:
                    if (value == DBNull.Value && p.DbType == DbType.Object) r.NpgsqlDbType = NpgsqlDbType.Jsonb; // a null table
                    break;
            }
            return r;
        }

        /// <summary>A table-valued parameter goes as a jsonb array with one object per row.</summary>
        internal static string TableToJson(DataTable table)
        {
            var sb = new StringBuilder("[");
            foreach (DataRow row in table.Rows)
            {
                if (sb.Length > 1) sb.Append(',');
                sb.Append('{');
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    if (i > 0) sb.Append(',');
                    JsonString(sb, table.Columns[i].ColumnName);
                    sb.Append(':');
                    JsonValue(sb, row[i]);
                }
                sb.Append('}');
            }
            return sb.Append(']').ToString();
        }

        static void JsonValue(StringBuilder sb, object v)
        {
            switch (v)
            {
                case null: case DBNull _: sb.Append("null"); break;
                case bool b: sb.Append(b ? "true" : "false"); break;
                case byte _: case sbyte _: case short _: case ushort _: case int _: case uint _: case long _: case ulong _: case decimal _:
                    sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture)); break;
                case double d: sb.Append(d.ToString("R", CultureInfo.InvariantCulture)); break;
                case float f: sb.Append(f.ToString("R", CultureInfo.InvariantCulture)); break;
                case DateTime dt: JsonString(sb, dt.ToString("yyyy-MM-ddTHH:mm:ss.ffffff", CultureInfo.InvariantCulture)); break;
                case DateTimeOffset dto: JsonString(sb, dto.ToString("yyyy-MM-ddTHH:mm:ss.ffffffzzz", CultureInfo.InvariantCulture)); break;
                case byte[] bytes: JsonString(sb, "\\x" + BitConverter.ToString(bytes).Replace("-", "").ToLowerInvariant()); break;
                default: JsonString(sb, Convert.ToString(v, CultureInfo.InvariantCulture)); break;
            }
        }

        static void JsonString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (var c in s)
            {
                if (c == '"' || c == '\\') sb.Append('\\').Append(c);
                else if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                else sb.Append(c);
            }
            sb.Append('"');
        }
    }

    /// <summary>Holds parameters of any provider; PgCommand copies them to Npgsql at execution.</summary>
    public sealed class PgParameterCollection : DbParameterCollection
    {
        readonly List<DbParameter> _items = new List<DbParameter>();

        public override int Count => _items.Count;
        public override object SyncRoot => _items;
        /// <summary>
        /// Takes a parameter of any provider, where SqlParameterCollection throws for anything that
        /// is not a SqlParameter.
        /// </summary>
        public override int Add(object value) { _items.Add((DbParameter)value); return _items.Count - 1; }
        public override void AddRange(Array values) { foreach (var v in values) Add(v); }
        public override void Clear() => _items.Clear();
        public override bool Contains(object value) => _items.Contains((DbParameter)value);
        public override bool Contains(string value) => IndexOf(value) >= 0;
        public override void CopyTo(Array array, int index) => ((ICollection)_items).CopyTo(array, index);
        public override IEnumerator GetEnumerator() => _items.GetEnumerator();
        public override int IndexOf(object value) => _items.IndexOf((DbParameter)value);
        public override int IndexOf(string parameterName)
        {
            // A leading '@' or ':' is ignored on both sides, so "@Id" and "id" find the same
            // parameter.
            var name = parameterName.TrimStart('@', ':');
            return _items.FindIndex(p => string.Equals(p.ParameterName.TrimStart('@', ':'), name, StringComparison.OrdinalIgnoreCase));
        }
        public override void Insert(int index, object value) => _items.Insert(index, (DbParameter)value);
        public override void Remove(object value) => _items.Remove((DbParameter)value);
        public override void RemoveAt(int index) => _items.RemoveAt(index);
        public override void RemoveAt(string parameterName) => _items.RemoveAt(IndexOf(parameterName));
        protected override DbParameter GetParameter(int index) => _items[index];
        protected override DbParameter GetParameter(string parameterName) { var i = IndexOf(parameterName); return i < 0 ? null : _items[i]; }
        protected override void SetParameter(int index, DbParameter value) => _items[index] = value;
        protected override void SetParameter(string parameterName, DbParameter value) => _items[IndexOf(parameterName)] = value;
    }

    /// <summary>
    /// Hands on to Npgsql's reader; values of generated queries are converted to the CLR type EF
    /// expects where PostgreSQL has no equal type (a byte is read from a smallint).
    /// </summary>
    public sealed class PgDataReader : DbDataReader
    {
        readonly NpgsqlDataReader _inner;
        readonly Type[] _types;
        readonly NpgsqlCommand _command;

        internal PgDataReader(NpgsqlDataReader inner, Type[] types, NpgsqlCommand command) { _inner = inner; _types = types; _command = command; }

        object Conv(int i, object v)
        {
            if (v is DBNull || _types == null || i >= _types.Length || _types[i] == null || _types[i].IsInstanceOfType(v)) return v;
            if (v is IConvertible && typeof(IConvertible).IsAssignableFrom(_types[i])) return Convert.ChangeType(v, _types[i], CultureInfo.InvariantCulture);
            return v;
        }

        public override object GetValue(int ordinal) => Conv(ordinal, _inner.GetValue(ordinal));
        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++) values[i] = GetValue(i);
            return n;
        }
        public override Type GetFieldType(int ordinal) =>
            _types != null && ordinal < _types.Length && _types[ordinal] != null ? _types[ordinal] : _inner.GetFieldType(ordinal);

        public override int Depth => _inner.Depth;
        public override int FieldCount => _inner.FieldCount;
        public override bool HasRows => _inner.HasRows;
        public override bool IsClosed => _inner.IsClosed;
        public override int RecordsAffected => _inner.RecordsAffected;
        public override object this[int ordinal] => GetValue(ordinal);
        public override object this[string name] => GetValue(GetOrdinal(name));
        public override bool GetBoolean(int ordinal) => _inner.GetBoolean(ordinal);
        /// <summary>
        /// Converts whatever the column holds, for example a smallint, where SqlDataReader throws
        /// InvalidCastException when the column type does not match; the numeric getters below do
        /// the same.
        /// </summary>
        public override byte GetByte(int ordinal) => Convert.ToByte(_inner.GetValue(ordinal));
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => _inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        public override char GetChar(int ordinal) => _inner.GetChar(ordinal);
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => _inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        public override string GetDataTypeName(int ordinal) => _inner.GetDataTypeName(ordinal);
        public override DateTime GetDateTime(int ordinal) => _inner.GetDateTime(ordinal);
        public override decimal GetDecimal(int ordinal) => Convert.ToDecimal(_inner.GetValue(ordinal), CultureInfo.InvariantCulture);
        public override double GetDouble(int ordinal) => Convert.ToDouble(_inner.GetValue(ordinal), CultureInfo.InvariantCulture);
        public override float GetFloat(int ordinal) => Convert.ToSingle(_inner.GetValue(ordinal), CultureInfo.InvariantCulture);
        public override Guid GetGuid(int ordinal) => _inner.GetGuid(ordinal);
        public override short GetInt16(int ordinal) => Convert.ToInt16(_inner.GetValue(ordinal), CultureInfo.InvariantCulture);
        public override int GetInt32(int ordinal) => Convert.ToInt32(_inner.GetValue(ordinal), CultureInfo.InvariantCulture);
        public override long GetInt64(int ordinal) => Convert.ToInt64(_inner.GetValue(ordinal), CultureInfo.InvariantCulture);
        public override string GetName(int ordinal) => _inner.GetName(ordinal);
        public override int GetOrdinal(string name) => _inner.GetOrdinal(name);
        public override string GetString(int ordinal) => _inner.GetString(ordinal);
        public override bool IsDBNull(int ordinal) => _inner.IsDBNull(ordinal);
        public override bool NextResult() => _inner.NextResult();
        public override bool Read() => _inner.Read();
        public override IEnumerator GetEnumerator() => new DbEnumerator(this);
        public override DataTable GetSchemaTable() => _inner.GetSchemaTable();
        public override void Close() { _inner.Close(); _command.Dispose(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) { _inner.Dispose(); _command.Dispose(); }
            base.Dispose(disposing);
        }
    }
}
