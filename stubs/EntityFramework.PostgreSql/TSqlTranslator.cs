// Part of the stand-in for SQL Server's Entity Framework 6 provider: turns the T-SQL that the
// application sends as written into PostgreSQL.
//   EXEC [@ret =] [schema].[Name] @A, @B, @Name = @C, @D OUTPUT
//     -> SELECT * FROM "schema"."Name"(@A, @B, name => @C)
//        The function's name keeps its exact case; named arguments pass unquoted (lower case).
//        @ret receives the function's result when it is a single integer column, else 0.
//        OUTPUT arguments are not passed; they are read back from the result column of that name.
//   [x] -> "x", N'...' -> '...' everywhere else; INFORMATION_SCHEMA.<view> reads the views in
//   SQL Server's shape that SqlServer.sql adds to a database (schema "INFORMATION_SCHEMA").
namespace EntityFramework.PostgreSql
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Translate takes one of three paths. A stored-procedure command builds the call from the
    /// parameter collection alone: inputs become named arguments, output and input-output
    /// parameters are listed to be read back, and the return-value parameter is kept aside. Text
    /// that ExecRegex matches is parsed argument by argument, and SplitArgs cuts only at commas
    /// outside quotes and parentheses. Any other text only goes through Rewrite. The Plan carries
    /// the SQL along with IsCall, ReturnParameter and Outputs, so the caller can fill those
    /// parameters from the result row.
    /// </summary>
    public static class TSqlTranslator
    {
        public sealed class Plan
        {
            public string Sql;
            public bool IsCall;
            public DbParameter ReturnParameter;
            public List<KeyValuePair<DbParameter, string>> Outputs = new List<KeyValuePair<DbParameter, string>>();
        }

        const string Part = @"(?:\[[^\]]+\]|""[^""]+""|[\w$#]+)";
        static readonly Regex ExecRegex = new Regex(
            @"^\s*EXEC(?:UTE)?\s+(?:(?<ret>@\w+)\s*=\s*)?(?<name>" + Part + @"(?:\s*\.\s*" + Part + @")*)(?<args>.*?)\s*;?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex PartRegex = new Regex(@"\[(?<n>[^\]]+)\]|""(?<n>[^""]+)""|(?<n>[\w$#]+)");
        static readonly Regex NamedArg = new Regex(@"^@(?<name>\w+)\s*=\s*(?<value>.+)$", RegexOptions.Singleline);
        static readonly Regex OutputSuffix = new Regex(@"\s+OUT(?:PUT)?$", RegexOptions.IgnoreCase);

        public static Plan Translate(string text, CommandType commandType, DbParameterCollection parameters)
        {
            var plan = new Plan();
            if (commandType == CommandType.StoredProcedure)
            {
                var args = new List<string>();
                foreach (DbParameter p in parameters)
                {
                    var name = p.ParameterName.TrimStart('@', ':');
                    if (p.Direction == ParameterDirection.ReturnValue) plan.ReturnParameter = p;
                    else if (p.Direction == ParameterDirection.Output) plan.Outputs.Add(new KeyValuePair<DbParameter, string>(p, name));
                    else
                    {
                        if (p.Direction == ParameterDirection.InputOutput) plan.Outputs.Add(new KeyValuePair<DbParameter, string>(p, name));
                        args.Add(name.ToLowerInvariant() + " => @" + name);
                    }
                }
                plan.IsCall = true;
                plan.Sql = "SELECT * FROM " + FunctionName(text) + "(" + string.Join(", ", args) + ")";
                return plan;
            }

            var m = ExecRegex.Match(text);
            if (!m.Success)
            {
                plan.Sql = Rewrite(text);
                return plan;
            }
            plan.IsCall = true;
            if (m.Groups["ret"].Success) plan.ReturnParameter = Find(parameters, m.Groups["ret"].Value);
            var callArgs = new List<string>();
            foreach (var raw in SplitArgs(m.Groups["args"].Value))
            {
                var arg = raw.Trim();
                if (arg.Length == 0) continue;
                bool isOutput = OutputSuffix.IsMatch(arg);
                if (isOutput) arg = OutputSuffix.Replace(arg, "");
                string name = null;
                var named = NamedArg.Match(arg);
                if (named.Success) { name = named.Groups["name"].Value; arg = named.Groups["value"].Value.Trim(); }
                if (isOutput)
                {
                    var p = Find(parameters, arg);
                    if (p != null) plan.Outputs.Add(new KeyValuePair<DbParameter, string>(p, name ?? arg.TrimStart('@')));
                    continue;
                }
                var value = Rewrite(arg);
                callArgs.Add(name == null ? value : name.ToLowerInvariant() + " => " + value);
            }
            plan.Sql = "SELECT * FROM " + FunctionName(m.Groups["name"].Value) + "(" + string.Join(", ", callArgs) + ")";
            return plan;
        }

        static DbParameter Find(DbParameterCollection parameters, string name)
        {
            var i = parameters.IndexOf(name.Trim());
            return i < 0 ? null : parameters[i];
        }

        static string FunctionName(string name) =>
            string.Join(".", PartRegex.Matches(name).Cast<Match>().Select(x => "\"" + x.Groups["n"].Value.Replace("\"", "\"\"") + "\""));

        static IEnumerable<string> SplitArgs(string args)
        {
            int depth = 0, start = 0;
            bool inString = false;
            for (int i = 0; i < args.Length; i++)
            {
                char c = args[i];
                if (inString) { if (c == '\'') inString = false; continue; }
                if (c == '\'') inString = true;
                else if (c == '(') depth++;
                else if (c == ')') depth--;
                else if (c == ',' && depth == 0) { yield return args.Substring(start, i - start); start = i + 1; }
            }
            yield return args.Substring(start);
        }

        /// <summary>[x] becomes "x", N'..' becomes '..' and INFORMATION_SCHEMA becomes "INFORMATION_SCHEMA", outside string literals.</summary>
        const string InformationSchema = "INFORMATION_SCHEMA.";

        public static string Rewrite(string sql)
        {
            var sb = new StringBuilder(sql.Length);
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                char prev = i > 0 ? sql[i - 1] : ' ';
                if (c == '\'')
                {
                    int end = i + 1;
                    while (end < sql.Length && !(sql[end] == '\'' && (end + 1 >= sql.Length || sql[end + 1] != '\''))) end += sql[end] == '\'' ? 2 : 1;
                    sb.Append(sql, i, Math.Min(end + 1, sql.Length) - i);
                    i = end;
                }
                else if ((c == 'N' || c == 'n') && i + 1 < sql.Length && sql[i + 1] == '\'' && !char.IsLetterOrDigit(prev) && prev != '_')
                {
                    // drop the N of a Unicode literal
                }
                else if (c == '[' && !char.IsLetterOrDigit(prev) && prev != '_' && prev != ']' && prev != ')')
                {
                    int end = sql.IndexOf(']', i + 1);
                    if (end < 0) { sb.Append(c); continue; }
                    sb.Append('"').Append(sql.Substring(i + 1, end - i - 1).Replace("\"", "\"\"")).Append('"');
                    i = end;
                }
                else if ((c == 'I' || c == 'i') && !char.IsLetterOrDigit(prev) && prev != '_' && prev != '"'
                    && string.Compare(sql, i, InformationSchema, 0, InformationSchema.Length, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    sb.Append("\"INFORMATION_SCHEMA\".");
                    i += InformationSchema.Length - 1;
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
