// Stand-in for EntityFramework.DynamicFilters (not served here): named filters defined on the model
// builder and applied to every query of the entity types they name. Each filter adds to the query
// "(@DynamicFilterParam_<name>_IsDisabled = true OR predicate)", so cached query plans stay valid;
// the parameters are filled per context when the command runs.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Common.CommandTrees.ExpressionBuilder;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure.Interception;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace EntityFramework.DynamicFilters
{
    public static class DynamicFilterExtensions
    {
        private const string ParameterPrefix = "DynamicFilterParam_";

        private class FilterDefinition
        {
            public string Name;
            public LambdaExpression Predicate;
            public bool GloballyEnabled = true;
        }

        private class ContextState
        {
            public readonly Dictionary<string, bool> Enabled = new Dictionary<string, bool>();
            public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        }

        private static readonly ConcurrentDictionary<string, FilterDefinition> Filters = new ConcurrentDictionary<string, FilterDefinition>();
        private static readonly ConditionalWeakTable<DbContext, ContextState> States = new ConditionalWeakTable<DbContext, ContextState>();
        private static bool _interceptorsAdded;

        public static void Filter<TEntity, TParam>(this DbModelBuilder modelBuilder, string filterName, Expression<Func<TEntity, TParam, bool>> predicate)
        {
            AddFilter(filterName, predicate);
        }

        public static void Filter<TEntity>(this DbModelBuilder modelBuilder, string filterName, Expression<Func<TEntity, bool>> predicate)
        {
            AddFilter(filterName, predicate);
        }

        public static void DisableFilterGlobally(this DbModelBuilder modelBuilder, string filterName)
        {
            if (Filters.TryGetValue(filterName, out var filter))
                filter.GloballyEnabled = false;
        }

        public static void EnableFilter(this DbContext context, string filterName)
        {
            States.GetOrCreateValue(context).Enabled[filterName] = true;
        }

        public static void DisableFilter(this DbContext context, string filterName)
        {
            States.GetOrCreateValue(context).Enabled[filterName] = false;
        }

        public static void SetFilterScopedParameterValue(this DbContext context, string filterName, object value)
        {
            States.GetOrCreateValue(context).Values[filterName] = value;
        }

        public static object GetFilterParameterValue(this DbContext context, string filterName)
        {
            return States.GetOrCreateValue(context).Values.TryGetValue(filterName, out var value) ? value : null;
        }

        private static void AddFilter(string filterName, LambdaExpression predicate)
        {
            Filters[filterName] = new FilterDefinition { Name = filterName, Predicate = predicate };
            // This stub registers the query interceptors once per process, when the first filter
            // is defined. EntityFramework.DynamicFilters instead has each context call
            // InitializeDynamicFilters.
            lock (Filters)
            {
                if (_interceptorsAdded)
                    return;
                _interceptorsAdded = true;
                DbInterception.Add(new TreeInterceptor());
                DbInterception.Add(new CommandInterceptor());
            }
        }

        private static bool IsEnabled(DbContext context, FilterDefinition filter)
        {
            if (context != null && States.TryGetValue(context, out var state) && state.Enabled.TryGetValue(filter.Name, out var enabled))
                return enabled;
            return filter.GloballyEnabled;
        }

        /// <summary>Adds the filters to each conceptual query tree as it is created.</summary>
        private class TreeInterceptor : IDbCommandTreeInterceptor
        {
            public void TreeCreated(DbCommandTreeInterceptionContext interceptionContext)
            {
                if (interceptionContext.OriginalResult.DataSpace != DataSpace.CSpace || !(interceptionContext.Result is DbQueryCommandTree tree))
                    return;
                var query = tree.Query.Accept(new FilterVisitor(tree.MetadataWorkspace));
                interceptionContext.Result = new DbQueryCommandTree(tree.MetadataWorkspace, tree.DataSpace, query);
            }
        }

        private class FilterVisitor : DefaultExpressionVisitor
        {
            private readonly MetadataWorkspace _workspace;

            public FilterVisitor(MetadataWorkspace workspace) { _workspace = workspace; }

            public override DbExpression Visit(DbScanExpression expression)
            {
                var clrType = ClrType(expression.Target.ElementType);
                DbExpression result = expression;
                if (clrType == null)
                    return result;
                foreach (var filter in Filters.Values.Where(f => f.Predicate.Parameters[0].Type.IsAssignableFrom(clrType)))
                {
                    var binding = result.BindAs("Filter" + filter.Name);
                    var disabled = TypeUsage.CreateDefaultTypeUsage(PrimitiveType.GetEdmPrimitiveType(PrimitiveTypeKind.Boolean)).Parameter(ParameterPrefix + filter.Name + "_IsDisabled");
                    var predicate = new PredicateTranslator(binding.Variable, filter).Translate(filter.Predicate.Body);
                    result = binding.Filter(disabled.Equal(DbExpression.FromBoolean(true)).Or(predicate));
                }
                return result;
            }

            private Type ClrType(EntityTypeBase conceptualType)
            {
                var objectItems = (ObjectItemCollection)_workspace.GetItemCollection(DataSpace.OSpace);
                var objectType = objectItems.GetItems<EntityType>().FirstOrDefault(t => t.Name == conceptualType.Name);
                return objectType == null ? null : objectItems.GetClrType(objectType);
            }
        }

        /// <summary>Turns a filter's lambda (members, constants, its value parameter, comparisons and
        /// logic) into a query expression over the scanned row.</summary>
        private class PredicateTranslator
        {
            private readonly DbVariableReferenceExpression _row;
            private readonly FilterDefinition _filter;

            public PredicateTranslator(DbVariableReferenceExpression row, FilterDefinition filter)
            {
                _row = row;
                _filter = filter;
            }

            public DbExpression Translate(Expression expression)
            {
                switch (expression.NodeType)
                {
                    case ExpressionType.Convert:
                        return Translate(((UnaryExpression)expression).Operand);
                    case ExpressionType.Not:
                        return Translate(((UnaryExpression)expression).Operand).Not();
                    case ExpressionType.MemberAccess:
                        return _row.Property(((MemberExpression)expression).Member.Name);
                    case ExpressionType.Constant:
                        var constant = ((ConstantExpression)expression).Value;
                        return constant == null ? null : DbExpressionBuilder.Constant(constant);
                    case ExpressionType.Parameter:
                        var type = Nullable.GetUnderlyingType(expression.Type) ?? expression.Type;
                        var primitive = PrimitiveType.GetEdmPrimitiveTypes().First(p => p.ClrEquivalentType == type);
                        return TypeUsage.CreateDefaultTypeUsage(primitive).Parameter(ParameterPrefix + _filter.Name);
                    case ExpressionType.AndAlso:
                        var and = (BinaryExpression)expression;
                        return Translate(and.Left).And(Translate(and.Right));
                    case ExpressionType.OrElse:
                        var or = (BinaryExpression)expression;
                        return Translate(or.Left).Or(Translate(or.Right));
                    case ExpressionType.Equal:
                    case ExpressionType.NotEqual:
                        var binary = (BinaryExpression)expression;
                        var left = Translate(binary.Left);
                        var right = Translate(binary.Right);
                        if (right == null || left == null)
                        {
                            var isNull = (left ?? right).IsNull();
                            return expression.NodeType == ExpressionType.Equal ? isNull : isNull.Not();
                        }
                        if (expression.NodeType == ExpressionType.Equal)
                            return left.Equal(right);
                        // As in C#, a null value is unequal to a non-null one.
                        DbExpression notEqual = left.NotEqual(right);
                        if (binary.Left.Type != binary.Left.Type.GetNonNullable())
                            notEqual = notEqual.Or(left.IsNull());
                        return notEqual;
                    // Only the node kinds above are translated. A filter that uses a relational
                    // comparison such as < or a method call such as Contains throws here, although
                    // EntityFramework.DynamicFilters translates such lambdas.
                    default:
                        throw new NotSupportedException("Filter " + _filter.Name + ": " + expression.NodeType + " is not supported.");
                }
            }
        }

        private static Type GetNonNullable(this Type type) => Nullable.GetUnderlyingType(type) ?? type;

        /// <summary>Fills the filter parameters of each command from its context's state.</summary>
        private class CommandInterceptor : IDbCommandInterceptor
        {
            public void ReaderExecuting(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext) => Fill(command, interceptionContext);
            public void ScalarExecuting(DbCommand command, DbCommandInterceptionContext<object> interceptionContext) => Fill(command, interceptionContext);
            public void NonQueryExecuting(DbCommand command, DbCommandInterceptionContext<int> interceptionContext) => Fill(command, interceptionContext);
            public void ReaderExecuted(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext) { }
            public void ScalarExecuted(DbCommand command, DbCommandInterceptionContext<object> interceptionContext) { }
            public void NonQueryExecuted(DbCommand command, DbCommandInterceptionContext<int> interceptionContext) { }

            private static void Fill(DbCommand command, DbCommandInterceptionContext interceptionContext)
            {
                var context = interceptionContext.DbContexts.FirstOrDefault();
                foreach (DbParameter parameter in command.Parameters)
                {
                    var index = parameter.ParameterName.IndexOf(ParameterPrefix, StringComparison.Ordinal);
                    if (index < 0)
                        continue;
                    var name = parameter.ParameterName.Substring(index + ParameterPrefix.Length);
                    if (name.EndsWith("_IsDisabled") && Filters.TryGetValue(name.Substring(0, name.Length - "_IsDisabled".Length), out var filter))
                        parameter.Value = !IsEnabled(context, filter);
                    else if (Filters.TryGetValue(name, out filter))
                        parameter.Value = (context == null ? null : GetFilterParameterValue(context, name)) ?? DBNull.Value;
                }
            }
        }
    }
}
