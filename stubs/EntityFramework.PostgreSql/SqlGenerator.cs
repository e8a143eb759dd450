// Part of the stand-in for SQL Server's Entity Framework 6 provider: PostgreSQL SQL from EF6
// command trees. Every relational node becomes a SELECT whose columns are the leaves of its
// element type, named by their path ("Join1.Extent2.Name"); a variable bound to a node is the
// alias of that SELECT, so a property chain v.a.b reads "v"."a.b". Inserts, updates and deletes
// pass their values as parameters and read store-generated columns back with RETURNING.
namespace EntityFramework.PostgreSql
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Core.Common.CommandTrees;
    using System.Data.Entity.Core.Metadata.Edm;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using Npgsql;

    internal sealed class SqlGenerator
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        readonly Dictionary<string, string> _renames = new Dictionary<string, string>();
        readonly List<NpgsqlParameter> _constants = new List<NpgsqlParameter>();
        string _dmlTarget;
        int _aliases;

        public static PgCommand Generate(DbCommandTree tree)
        {
            var g = new SqlGenerator();
            var cmd = new PgCommand { Generated = true };
            switch (tree)
            {
                case DbQueryCommandTree q:
                    cmd.CommandText = g.Relation(q.Query);
                    cmd.ResultTypes = Leaves(Element(q.Query.ResultType)).Select(l => Clr(l.Value)).ToArray();
                    break;
                case DbInsertCommandTree i:
                    cmd.CommandText = g.Insert(i);
                    cmd.ResultTypes = ReturningTypes(i.Returning);
                    break;
                case DbUpdateCommandTree u:
                    cmd.CommandText = g.Update(u);
                    cmd.ResultTypes = ReturningTypes(u.Returning);
                    break;
                case DbDeleteCommandTree d:
                    cmd.CommandText = g.Delete(d);
                    break;
                case DbFunctionCommandTree f:
                    var fn = f.EdmFunction;
                    cmd.CommandText = fn.CommandTextAttribute != null
                        ? TSqlTranslator.Rewrite(fn.CommandTextAttribute)
                        : "SELECT * FROM " + FunctionName(fn) + "(" + string.Join(", ", f.Parameters.Select(p => "@" + p.Key)) + ")";
                    break;
                default:
                    throw new NotSupportedException("Command tree " + tree.GetType().Name);
            }
            foreach (var p in tree.Parameters)
                cmd.Parameters.Add(new NpgsqlParameter(p.Key, PgTypes.NpgsqlType(PgTypes.Kind(p.Value))));
            foreach (var p in g._constants) cmd.Parameters.Add(p);
            return cmd;
        }

        // ---- names and types ----

        internal static string Q(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

        internal static string Shorten(string name)
        {
            // PostgreSQL cuts identifiers at 63 bytes, where SQL Server allows 128 characters. A
            // longer path is therefore written as its first 50 characters, then "~", then eight
            // hex digits of an FNV-1a hash of the whole name, so two long paths with the same
            // start stay apart. Col is the only caller, so a column gets the same shortened name
            // where a SELECT list defines it and where it is read back.
            if (Encoding.UTF8.GetByteCount(name) <= 63) return name;
            uint h = 2166136261;
            foreach (var c in name) h = (h ^ c) * 16777619;
            return name.Substring(0, 50) + "~" + h.ToString("x8");
        }

        static string Col(string path) => Q(Shorten(path.Length == 0 ? "value" : path));
        static string Join(string a, string b) => a.Length == 0 ? b : b.Length == 0 ? a : a + "." + b;
        static TypeUsage Element(TypeUsage collection) => ((CollectionType)collection.EdmType).TypeUsage;
        static Type Clr(TypeUsage t) => (t.EdmType as PrimitiveType)?.ClrEquivalentType;

        static List<KeyValuePair<string, TypeUsage>> Leaves(TypeUsage t)
        {
            var list = new List<KeyValuePair<string, TypeUsage>>();
            AddLeaves(t, "", list);
            return list;
        }

        static void AddLeaves(TypeUsage t, string prefix, List<KeyValuePair<string, TypeUsage>> list)
        {
            if (t.EdmType is StructuralType st)
                foreach (var p in st.Members.OfType<EdmProperty>()) AddLeaves(p.TypeUsage, Join(prefix, p.Name), list);
            else list.Add(new KeyValuePair<string, TypeUsage>(prefix, t));
        }

        static Type[] ReturningTypes(DbExpression returning) =>
            returning == null ? null : Leaves(returning.ResultType).Select(l => Clr(l.Value)).ToArray();

        internal static string Table(EntitySetBase set)
        {
            if (set is EntitySet es && es.DefiningQuery != null) return "(" + es.DefiningQuery + ")";
            var table = Q(set.Table ?? set.Name);
            return string.IsNullOrEmpty(set.Schema) ? table : Q(set.Schema) + "." + table;
        }

        static string FunctionName(EdmFunction fn)
        {
            var name = Q(fn.StoreFunctionNameAttribute ?? fn.Name);
            return string.IsNullOrEmpty(fn.Schema) ? name : Q(fn.Schema) + "." + name;
        }

        string NewAlias() => "__t" + (++_aliases);

        // ---- relations ----

        string Cols(string alias, TypeUsage element) =>
            string.Join(", ", Leaves(element).Select(l => Q(alias) + "." + Col(l.Key)));

        string From(DbExpressionBinding b, bool subquery = false) => From(b.Expression, b.VariableName, subquery);

        string From(DbExpression e, string alias, bool subquery)
        {
            if (!subquery && e is DbScanExpression s) return Table(s.Target) + " AS " + Q(alias);
            return "(" + Relation(e) + ") AS " + Q(alias);
        }

        string Prefixed(DbExpressionBinding b) =>
            string.Join(", ", Leaves(b.VariableType).Select(l => Q(b.VariableName) + "." + Col(l.Key) + " AS " + Col(Join(b.VariableName, l.Key))));

        string Relation(DbExpression e)
        {
            switch (e)
            {
                case DbScanExpression s:
                    return "SELECT " + string.Join(", ", Leaves(Element(s.ResultType)).Select(l => Col(l.Key))) + " FROM " + Table(s.Target);
                case DbFilterExpression f:
                    return "SELECT " + Cols(f.Input.VariableName, f.Input.VariableType) + " FROM " + From(f.Input) + " WHERE " + Scalar(f.Predicate);
                case DbProjectExpression p:
                    return "SELECT " + string.Join(", ", Expand(p.Projection, "").Select(x => x.Key + " AS " + Col(x.Value))) + " FROM " + From(p.Input);
                case DbSortExpression s:
                    return Sorted(s.Input, s.SortOrder, null, null, false);
                case DbSkipExpression s:
                    return Sorted(s.Input, s.SortOrder, s.Count, null, false);
                case DbLimitExpression l:
                {
                    if (l.Argument is DbSortExpression ls) return Sorted(ls.Input, ls.SortOrder, null, l.Limit, l.WithTies);
                    if (l.Argument is DbSkipExpression lk) return Sorted(lk.Input, lk.SortOrder, lk.Count, l.Limit, l.WithTies);
                    var a = NewAlias();
                    return "SELECT " + Cols(a, Element(l.ResultType)) + " FROM " + From(l.Argument, a, true) + " LIMIT " + Scalar(l.Limit);
                }
                case DbDistinctExpression d:
                {
                    var a = NewAlias();
                    return "SELECT DISTINCT " + Cols(a, Element(d.ResultType)) + " FROM " + From(d.Argument, a, true);
                }
                case DbJoinExpression j:
                {
                    var kind = j.ExpressionKind == DbExpressionKind.InnerJoin ? " INNER JOIN "
                        : j.ExpressionKind == DbExpressionKind.LeftOuterJoin ? " LEFT OUTER JOIN " : " FULL OUTER JOIN ";
                    return "SELECT " + Prefixed(j.Left) + ", " + Prefixed(j.Right) + " FROM " + From(j.Left) + kind + From(j.Right) + " ON " + Scalar(j.JoinCondition);
                }
                case DbCrossJoinExpression cj:
                    return "SELECT " + string.Join(", ", cj.Inputs.Select(Prefixed)) + " FROM " + string.Join(" CROSS JOIN ", cj.Inputs.Select(i => From(i)));
                case DbApplyExpression ap:
                {
                    var outer = ap.ExpressionKind == DbExpressionKind.OuterApply;
                    return "SELECT " + Prefixed(ap.Input) + ", " + Prefixed(ap.Apply) + " FROM " + From(ap.Input)
                           + (outer ? " LEFT JOIN LATERAL " : " CROSS JOIN LATERAL ") + From(ap.Apply, true) + (outer ? " ON TRUE" : "");
                }
                case DbGroupByExpression g:
                    return GroupBy(g);
                case DbUnionAllExpression _:
                case DbIntersectExpression _:
                case DbExceptExpression _:
                {
                    var b = (DbBinaryExpression)e;
                    var op = e is DbUnionAllExpression ? " UNION ALL " : e is DbIntersectExpression ? " INTERSECT " : " EXCEPT ";
                    string la = NewAlias(), ra = NewAlias();
                    var names = Leaves(Element(e.ResultType)).Select(l => Col(l.Key)).ToList();
                    var left = Leaves(Element(b.Left.ResultType)).Select((l, i) => Q(la) + "." + Col(l.Key) + " AS " + names[i]);
                    return "SELECT " + string.Join(", ", left) + " FROM " + From(b.Left, la, true) + op
                           + "SELECT " + Cols(ra, Element(b.Right.ResultType)) + " FROM " + From(b.Right, ra, true);
                }
                case DbNewInstanceExpression n when n.ResultType.EdmType is CollectionType:
                {
                    if (n.Arguments.Count == 0)
                        return "SELECT " + string.Join(", ", Leaves(Element(n.ResultType)).Select(l => TypedNull(l.Value) + " AS " + Col(l.Key))) + " WHERE FALSE";
                    return string.Join(" UNION ALL ", n.Arguments.Select(a => "SELECT " + string.Join(", ", Expand(a, "").Select(x => x.Key + " AS " + Col(x.Value)))));
                }
                default:
                    throw new NotSupportedException("PostgreSQL provider: relational expression " + e.ExpressionKind + " is not supported.");
            }
        }

        string Sorted(DbExpressionBinding input, IList<DbSortClause> keys, DbExpression skip, DbExpression limit, bool withTies)
        {
            var sql = new StringBuilder("SELECT " + Cols(input.VariableName, input.VariableType) + " FROM " + From(input));
            var order = keys.Where(k => !(k.Expression is DbConstantExpression))
                            .Select(k => Scalar(k.Expression) + (k.Ascending ? " ASC NULLS FIRST" : " DESC NULLS LAST")).ToList();
            if (order.Count > 0) sql.Append(" ORDER BY ").Append(string.Join(", ", order));
            if (limit != null && withTies && order.Count > 0)
            {
                if (skip != null) sql.Append(" OFFSET (").Append(Scalar(skip)).Append(") ROWS");
                sql.Append(" FETCH FIRST (").Append(Scalar(limit)).Append(") ROWS WITH TIES");
                return sql.ToString();
            }
            if (limit != null) sql.Append(" LIMIT ").Append(Scalar(limit));
            if (skip != null) sql.Append(" OFFSET ").Append(Scalar(skip));
            return sql.ToString();
        }

        string GroupBy(DbGroupByExpression g)
        {
            var props = ((RowType)Element(g.ResultType).EdmType).Properties;
            var items = new List<string>();
            for (int i = 0; i < g.Keys.Count; i++) items.Add(Scalar(g.Keys[i]) + " AS " + Col(props[i].Name));
            _renames[g.Input.GroupVariableName] = g.Input.VariableName;
            for (int i = 0; i < g.Aggregates.Count; i++)
            {
                var prop = props[g.Keys.Count + i];
                items.Add(Aggregate(g.Aggregates[i], prop.TypeUsage) + " AS " + Col(prop.Name));
            }
            _renames.Remove(g.Input.GroupVariableName);
            var sql = "SELECT " + string.Join(", ", items) + " FROM " + From(g.Input.Expression, g.Input.VariableName, false);
            // This groups by output column positions 1 up to the number of keys, which PostgreSQL
            // accepts and SQL Server does not. The keys must therefore stay the first items of the
            // SELECT list, as they are added above.
            if (g.Keys.Count > 0) sql += " GROUP BY " + string.Join(", ", Enumerable.Range(1, g.Keys.Count));
            return sql;
        }

        string Aggregate(DbAggregate aggregate, TypeUsage resultType)
        {
            if (!(aggregate is DbFunctionAggregate fa)) throw new NotSupportedException("PostgreSQL provider: group aggregates are not supported.");
            string name;
            switch (fa.Function.Name)
            {
                case "Count": case "BigCount": name = "COUNT"; break;
                case "StDev": name = "stddev_samp"; break;
                case "StDevP": name = "stddev_pop"; break;
                case "Var": name = "var_samp"; break;
                case "VarP": name = "var_pop"; break;
                default: name = fa.Function.Name.ToUpperInvariant(); break;
            }
            var args = string.Join(", ", fa.Arguments.Select(Scalar));
            return "CAST(" + name + "(" + (fa.Distinct ? "DISTINCT " : "") + args + ") AS " + PgTypes.ForKind(resultType) + ")";
        }

        /// <summary>The leaf columns of a value: (sql, output path).</summary>
        List<KeyValuePair<string, string>> Expand(DbExpression e, string prefix)
        {
            var list = new List<KeyValuePair<string, string>>();
            if (!(e.ResultType.EdmType is StructuralType st))
            {
                list.Add(new KeyValuePair<string, string>(Scalar(e), prefix));
                return list;
            }
            switch (e)
            {
                case DbNewInstanceExpression n:
                    var props = st.Members.OfType<EdmProperty>().ToList();
                    for (int i = 0; i < props.Count; i++) list.AddRange(Expand(n.Arguments[i], Join(prefix, props[i].Name)));
                    break;
                case DbNullExpression _:
                    list.AddRange(Leaves(e.ResultType).Select(l => new KeyValuePair<string, string>(TypedNull(l.Value), Join(prefix, l.Key))));
                    break;
                case DbPropertyExpression _:
                case DbVariableReferenceExpression _:
                    var chain = Chain(e);
                    list.AddRange(Leaves(e.ResultType).Select(l => new KeyValuePair<string, string>(Ref(chain.Key, Join(chain.Value, l.Key)), Join(prefix, l.Key))));
                    break;
                case DbCaseExpression c:
                    var whens = c.When.Select(Scalar).ToList();
                    var thens = c.Then.Select(t => Expand(t, prefix)).ToList();
                    var other = Expand(c.Else, prefix);
                    for (int i = 0; i < other.Count; i++)
                    {
                        var sb = new StringBuilder("CASE");
                        for (int w = 0; w < whens.Count; w++) sb.Append(" WHEN ").Append(whens[w]).Append(" THEN ").Append(thens[w][i].Key);
                        list.Add(new KeyValuePair<string, string>(sb.Append(" ELSE ").Append(other[i].Key).Append(" END").ToString(), other[i].Value));
                    }
                    break;
                default:
                    throw new NotSupportedException("PostgreSQL provider: structured value " + e.ExpressionKind + " is not supported.");
            }
            return list;
        }

        KeyValuePair<string, string> Chain(DbExpression e)
        {
            var path = "";
            while (e is DbPropertyExpression p) { path = Join(p.Property.Name, path); e = p.Instance; }
            if (!(e is DbVariableReferenceExpression v))
                throw new NotSupportedException("PostgreSQL provider: property of " + e.ExpressionKind + " is not supported.");
            var root = _renames.TryGetValue(v.VariableName, out var renamed) ? renamed : v.VariableName;
            return new KeyValuePair<string, string>(root, path);
        }

        string Ref(string root, string path) => root == _dmlTarget ? Col(path) : Q(root) + "." + Col(path);

        // ---- scalars ----

        static string TypedNull(TypeUsage t) => PgTypes.IsPrimitive(t) ? "CAST(NULL AS " + PgTypes.ForKind(t) + ")" : "NULL";

        string Scalar(DbExpression e)
        {
            switch (e)
            {
                case DbConstantExpression c:
                    return _dmlTarget != null ? ConstantParameter(c) : Literal(c.Value);
                case DbNullExpression n:
                    return TypedNull(n.ResultType);
                case DbParameterReferenceExpression p:
                    return "@" + p.ParameterName;
                case DbPropertyExpression _:
                case DbVariableReferenceExpression _:
                    var chain = Chain(e);
                    return Ref(chain.Key, chain.Value);
                case DbComparisonExpression c:
                    string op;
                    switch (c.ExpressionKind)
                    {
                        // Under PostgreSQL's usual deterministic collations, = and <> on text
                        // compare case-sensitively. On SQL Server they follow the column's
                        // collation, which is often case-insensitive.
                        case DbExpressionKind.Equals: op = " = "; break;
                        case DbExpressionKind.NotEquals: op = " <> "; break;
                        case DbExpressionKind.LessThan: op = " < "; break;
                        case DbExpressionKind.LessThanOrEquals: op = " <= "; break;
                        case DbExpressionKind.GreaterThan: op = " > "; break;
                        default: op = " >= "; break;
                    }
                    return "(" + Scalar(c.Left) + op + Scalar(c.Right) + ")";
                case DbAndExpression a:
                    return "(" + Scalar(a.Left) + " AND " + Scalar(a.Right) + ")";
                case DbOrExpression o:
                    return "(" + Scalar(o.Left) + " OR " + Scalar(o.Right) + ")";
                case DbNotExpression n:
                    return "(NOT " + Scalar(n.Argument) + ")";
                case DbIsNullExpression n:
                    if (n.Argument.ResultType.EdmType is StructuralType)
                        return "(" + string.Join(" AND ", Expand(n.Argument, "").Select(x => x.Key + " IS NULL")) + ")";
                    return "(" + Scalar(n.Argument) + " IS NULL)";
                case DbArithmeticExpression a:
                    if (a.ExpressionKind == DbExpressionKind.UnaryMinus) return "(-" + Scalar(a.Arguments[0]) + ")";
                    var aop = a.ExpressionKind == DbExpressionKind.Plus ? " + " : a.ExpressionKind == DbExpressionKind.Minus ? " - "
                        : a.ExpressionKind == DbExpressionKind.Multiply ? " * " : a.ExpressionKind == DbExpressionKind.Divide ? " / " : " % ";
                    return "(" + Scalar(a.Arguments[0]) + aop + Scalar(a.Arguments[1]) + ")";
                case DbCaseExpression c:
                {
                    var sb = new StringBuilder("CASE");
                    for (int i = 0; i < c.When.Count; i++) sb.Append(" WHEN ").Append(Scalar(c.When[i])).Append(" THEN ").Append(Scalar(c.Then[i]));
                    return sb.Append(" ELSE ").Append(Scalar(c.Else)).Append(" END").ToString();
                }
                case DbCastExpression c:
                    return "CAST(" + Scalar(c.Argument) + " AS " + PgTypes.ForKind(c.ResultType) + ")";
                case DbLikeExpression l:
                    // Without an ESCAPE clause, PostgreSQL treats a backslash in the pattern as an
                    // escape character, which SQL Server's LIKE does not. PostgreSQL's LIKE is
                    // also case-sensitive.
                    return "(" + Scalar(l.Argument) + " LIKE " + Scalar(l.Pattern) + (l.Escape is DbNullExpression ? "" : " ESCAPE " + Scalar(l.Escape)) + ")";
                case DbInExpression i:
                    return i.List.Count == 0 ? "FALSE" : "(" + Scalar(i.Item) + " IN (" + string.Join(", ", i.List.Select(Scalar)) + "))";
                case DbIsEmptyExpression ie:
                    return "(NOT EXISTS (" + Relation(ie.Argument) + "))";
                case DbElementExpression el:
                {
                    var leaves = Leaves(Element(el.Argument.ResultType));
                    if (leaves.Count != 1) throw new NotSupportedException("PostgreSQL provider: element of a multi-column collection.");
                    var a = NewAlias();
                    return "(SELECT " + Q(a) + "." + Col(leaves[0].Key) + " FROM " + From(el.Argument, a, true) + ")";
                }
                case DbQuantifierExpression q:
                    return q.ExpressionKind == DbExpressionKind.Any
                        ? "(EXISTS (SELECT 1 FROM " + From(q.Input) + " WHERE " + Scalar(q.Predicate) + "))"
                        : "(NOT EXISTS (SELECT 1 FROM " + From(q.Input) + " WHERE NOT COALESCE(" + Scalar(q.Predicate) + ", FALSE)))";
                case DbFunctionExpression f:
                    return Function(f);
                default:
                    throw new NotSupportedException("PostgreSQL provider: expression " + e.ExpressionKind + " is not supported.");
            }
        }

        string ConstantParameter(DbConstantExpression c)
        {
            var p = new NpgsqlParameter("p" + _constants.Count, PgTypes.NpgsqlType(PgTypes.Kind(c.ResultType))) { Value = PgTypes.ToStore(c.Value) };
            _constants.Add(p);
            return "@" + p.ParameterName;
        }

        internal static string Literal(object value)
        {
            switch (value)
            {
                case null: return "NULL";
                case bool b: return b ? "TRUE" : "FALSE";
                case byte _: case sbyte _: case short _: return "CAST(" + Convert.ToString(value, Inv) + " AS smallint)";
                case int i: return i < 0 ? "(" + i.ToString(Inv) + ")" : i.ToString(Inv);
                case long l: return "CAST(" + l.ToString(Inv) + " AS bigint)";
                case decimal d: return "CAST(" + d.ToString(Inv) + " AS numeric)";
                case double d: return "CAST('" + d.ToString("R", Inv) + "' AS double precision)";
                case float f: return "CAST('" + f.ToString("R", Inv) + "' AS real)";
                case string s: return "'" + s.Replace("'", "''") + "'";
                case Guid g: return "CAST('" + g.ToString("D") + "' AS uuid)";
                // Six fractional digits are written, so the seventh digit of a .NET DateTime,
                // which SQL Server's datetime2 could hold, is dropped. The value's Kind is not
                // written either.
                case DateTime dt: return "CAST('" + dt.ToString("yyyy-MM-dd HH:mm:ss.ffffff", Inv) + "' AS timestamp)";
                case DateTimeOffset dto: return "CAST('" + dto.ToString("yyyy-MM-dd HH:mm:ss.ffffffzzz", Inv) + "' AS timestamptz)";
                case TimeSpan ts: return "CAST('" + ts.ToString("c", Inv) + "' AS time)";
                case byte[] bytes: return "decode('" + BitConverter.ToString(bytes).Replace("-", "") + "', 'hex')";
                default: throw new NotSupportedException("PostgreSQL provider: constant of type " + value.GetType());
            }
        }

        string Function(DbFunctionExpression f)
        {
            var fn = f.Function;
            var a = f.Arguments.Select(Scalar).ToList();
            if (fn.NamespaceName != "Edm")
            {
                var name = fn.BuiltInAttribute ? (fn.StoreFunctionNameAttribute ?? fn.Name) : FunctionName(fn);
                return fn.NiladicFunctionAttribute ? name : name + "(" + string.Join(", ", a) + ")";
            }
            string type() => PgTypes.ForKind(f.ResultType);
            string part(string field) => "CAST(EXTRACT(" + field + " FROM " + a[0] + ") AS integer)";
            string add(string unit) => "(" + a[0] + " + " + a[1] + " * INTERVAL '1 " + unit + "')";
            string diff(string unit, int seconds) =>
                "CAST(floor(EXTRACT(EPOCH FROM (date_trunc('" + unit + "', " + a[1] + ") - date_trunc('" + unit + "', " + a[0] + "))) / " + seconds + ") AS integer)";
            switch (fn.Name)
            {
                case "Concat": return "(" + a[0] + " || " + a[1] + ")";
                case "Contains": return "(strpos(" + a[0] + ", " + a[1] + ") > 0)";
                case "StartsWith": return "starts_with(" + a[0] + ", " + a[1] + ")";
                case "EndsWith": return "(right(" + a[0] + ", char_length(" + a[1] + ")) = " + a[1] + ")";
                case "IndexOf": return "strpos(" + a[1] + ", " + a[0] + ")";
                // char_length counts trailing spaces, while SQL Server's LEN leaves them out, so
                // 'ab ' gives 3 here and 2 there.
                case "Length": return "char_length(" + a[0] + ")";
                case "Substring": return "substr(" + a[0] + ", " + a[1] + ", " + a[2] + ")";
                case "ToLower": return "lower(" + a[0] + ")";
                case "ToUpper": return "upper(" + a[0] + ")";
                case "Trim": return "btrim(" + a[0] + ")";
                case "LTrim": return "ltrim(" + a[0] + ")";
                case "RTrim": return "rtrim(" + a[0] + ")";
                case "Left": return "left(" + a[0] + ", " + a[1] + ")";
                case "Right": return "right(" + a[0] + ", " + a[1] + ")";
                case "Replace": return "replace(" + a[0] + ", " + a[1] + ", " + a[2] + ")";
                case "Reverse": return "reverse(" + a[0] + ")";
                case "Abs": return "abs(" + a[0] + ")";
                case "Ceiling": return "ceiling(" + a[0] + ")";
                case "Floor": return "floor(" + a[0] + ")";
                case "Round": return a.Count == 1 ? "round(" + a[0] + ")" : "CAST(round(CAST(" + a[0] + " AS numeric), " + a[1] + ") AS " + type() + ")";
                case "Truncate": return "CAST(trunc(CAST(" + a[0] + " AS numeric), " + a[1] + ") AS " + type() + ")";
                case "Power": return "CAST(power(" + a[0] + ", " + a[1] + ") AS " + type() + ")";
                case "Year": return part("YEAR");
                case "Month": return part("MONTH");
                case "Day": return part("DAY");
                case "Hour": return part("HOUR");
                case "Minute": return part("MINUTE");
                case "Second": return "CAST(floor(EXTRACT(SECOND FROM " + a[0] + ")) AS integer)";
                case "Millisecond": return "(CAST(floor(EXTRACT(MILLISECONDS FROM " + a[0] + ")) AS integer) % 1000)";
                case "DayOfYear": return part("DOY");
                // PostgreSQL's LOCALTIMESTAMP and now() give the start time of the current
                // transaction, with LOCALTIMESTAMP in the session's time zone. Every statement in
                // one transaction therefore sees the same time, whereas SQL Server's current-time
                // functions give the time each statement runs.
                case "CurrentDateTime": return "LOCALTIMESTAMP";
                case "CurrentUtcDateTime": return "CAST(now() AT TIME ZONE 'UTC' AS timestamp)";
                case "CurrentDateTimeOffset": return "now()";
                case "TruncateTime": return "date_trunc('day', " + a[0] + ")";
                case "AddYears": return add("year");
                case "AddMonths": return add("month");
                case "AddDays": return add("day");
                case "AddHours": return add("hour");
                case "AddMinutes": return add("minute");
                case "AddSeconds": return add("second");
                case "AddMilliseconds": return add("millisecond");
                case "DiffDays": return "(CAST(" + a[1] + " AS date) - CAST(" + a[0] + " AS date))";
                case "DiffHours": return diff("hour", 3600);
                case "DiffMinutes": return diff("minute", 60);
                case "DiffSeconds": return diff("second", 1);
                case "NewGuid": return "gen_random_uuid()";
                case "BitwiseAnd": return "(" + a[0] + " & " + a[1] + ")";
                case "BitwiseOr": return "(" + a[0] + " | " + a[1] + ")";
                case "BitwiseXor": return "(" + a[0] + " # " + a[1] + ")";
                case "BitwiseNot": return "(~" + a[0] + ")";
                default: throw new NotSupportedException("PostgreSQL provider: function Edm." + fn.Name + " is not supported.");
            }
        }

        // ---- inserts, updates, deletes ----

        string SetColumn(DbModificationClause clause) => Col(((DbPropertyExpression)((DbSetClause)clause).Property).Property.Name);

        string Returning(DbExpression returning)
        {
            if (returning == null) return "";
            var n = (DbNewInstanceExpression)returning;
            var props = ((StructuralType)n.ResultType.EdmType).Members.OfType<EdmProperty>().ToList();
            return " RETURNING " + string.Join(", ", props.Select((p, i) => Scalar(n.Arguments[i]) + " AS " + Col(p.Name)));
        }

        string Insert(DbInsertCommandTree tree)
        {
            _dmlTarget = tree.Target.VariableName;
            var table = Table(((DbScanExpression)tree.Target.Expression).Target);
            var clauses = tree.SetClauses.Cast<DbSetClause>().ToList();
            var body = clauses.Count == 0 ? " DEFAULT VALUES"
                : " (" + string.Join(", ", clauses.Select(SetColumn)) + ") VALUES (" + string.Join(", ", clauses.Select(c => Scalar(c.Value))) + ")";
            return "INSERT INTO " + table + body + Returning(tree.Returning);
        }

        string Update(DbUpdateCommandTree tree)
        {
            _dmlTarget = tree.Target.VariableName;
            var set = ((DbScanExpression)tree.Target.Expression).Target;
            var clauses = tree.SetClauses.Cast<DbSetClause>().ToList();
            var assignments = clauses.Select(c => SetColumn(c) + " = " + Scalar(c.Value)).ToList();
            if (assignments.Count == 0)
            {
                var key = Col(set.ElementType.KeyMembers[0].Name);
                assignments.Add(key + " = " + key);
            }
            return "UPDATE " + Table(set) + " SET " + string.Join(", ", assignments) + " WHERE " + Scalar(tree.Predicate) + Returning(tree.Returning);
        }

        string Delete(DbDeleteCommandTree tree)
        {
            _dmlTarget = tree.Target.VariableName;
            return "DELETE FROM " + Table(((DbScanExpression)tree.Target.Expression).Target) + " WHERE " + Scalar(tree.Predicate);
        }
    }
}
