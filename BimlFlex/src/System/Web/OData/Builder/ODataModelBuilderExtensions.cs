/*
 * Builds an OData model from Web API code by reflection. AddEntitySetsForDbContext<T> adds an
 * entity set for each DbSet<> property of a DbContext type, then strips JSON-ignored properties
 * from every structural type in the builder. RegisterODataProcedures scans an assembly for OData
 * controllers that expose a queryable parameterless Get. It turns each of their HttpGet or
 * HttpPost methods into a function or an action bound to that controller's entity type. Because it
 * looks up entity sets already in the builder, each controller's entity set must be registered
 * first, for instance by AddEntitySetsForDbContext.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Web.Http;
using Microsoft.AspNet.OData;
using Microsoft.AspNet.OData.Builder;
using ProcedureConfiguration = Microsoft.AspNet.OData.Builder.OperationConfiguration;
using Newtonsoft.Json;

namespace System.Web.OData.Builder
{
    public static class ODataModelBuilderExtensions
    {
        /// <summary>
        /// Registers all oData Procedures found in the given Assembly
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="assembly"></param>
        /// <returns></returns>
        public static ODataModelBuilder RegisterODataProcedures(this ODataModelBuilder builder, Assembly assembly)
        {
            // EntityType<T>() is generic in a type known only at run time, so it is fetched once
            // here and closed over each controller's entity type inside the loop.
            var entityTypeMethod = builder.GetType().GetMethod(nameof(ODataModelBuilder.EntityType));
            // The configuration methods below are generic in an element type known only at run
            // time, so each is found once and closed per parameter or return type with
            // MakeGenericMethod. The argument-type arrays pick the overload that takes an entity
            // set or parameter name, or the parameterless one.
            var returnsCollectionFromEntitySetMethod = typeof(FunctionConfiguration).GetMethod(nameof(FunctionConfiguration.ReturnsCollectionFromEntitySet), new[] { typeof(string) });
            var returnsCollectionMethod = typeof(FunctionConfiguration).GetMethod(nameof(FunctionConfiguration.ReturnsCollection), new Type[0]);
            var returnsFromEntitySetMethod = typeof(FunctionConfiguration).GetMethod(nameof(FunctionConfiguration.ReturnsFromEntitySet), new[] { typeof(string) });
            var collectionEntityParameterMethod = typeof(ProcedureConfiguration).GetMethod(nameof(ProcedureConfiguration.CollectionEntityParameter), new[] { typeof(string) });
            var collectionParameterMethod = typeof(ProcedureConfiguration).GetMethod(nameof(ProcedureConfiguration.CollectionParameter), new[] { typeof(string) });
            var entityParameterMethod = typeof(ProcedureConfiguration).GetMethod(nameof(ProcedureConfiguration.EntityParameter), new[] { typeof(string) });
            // Takes every controller deriving from ODataController whose public parameterless Get
            // returns a generic IQueryable, and each of its public methods carrying HttpGet or
            // HttpPost. Each method is paired with the Get's element type as its entity type.
            // Results are ordered by method name across all controllers, which fixes the
            // registration order.
            var methods = from type in assembly.GetTypes()
                          where typeof(ODataController).IsAssignableFrom(type)
                          let get = type.GetMethod("Get", new Type[0])
                          where get != null && get.ReturnType.IsGenericType && typeof(IQueryable<>).IsAssignableFrom(get.ReturnType.GetGenericTypeDefinition())
                          from methodInfo in type.GetMethods()
                          let httpGet = methodInfo.GetCustomAttribute(typeof(HttpGetAttribute))
                          let httpPost = methodInfo.GetCustomAttribute(typeof(HttpPostAttribute))
                          where httpGet != null || httpPost != null
                          orderby methodInfo.Name
                          select new { entityType = get.ReturnType.GetGenericArguments()[0], methodInfo, httpGet, httpPost };
            foreach (var method in methods)
            {
                // Key names are lowercased so they can be matched against method parameter names;
                // for example, key Id matches parameter id. First throws if no entity set has the
                // controller's entity type.
                var keys = builder.EntitySets.First(es => es.ClrType == method.entityType).EntityType.Keys.Select(k => k.Name.ToLower()).ToArray();
                var methodInfo = method.methodInfo;
                // The EntityTypeConfiguration<T> is held as dynamic because T is known only at run
                // time; the Collection, Action and Function calls below are resolved dynamically.
                dynamic entityTypeConfiguration = entityTypeMethod.MakeGenericMethod(method.entityType).Invoke(builder, null);
                // Adds each non-key parameter to the action or function. A parameter counts as a
                // single value or a collection, and as an entity or non-entity value depending on
                // whether an entity set exists for its element type.
                Action<ProcedureConfiguration> addParameters = procedure =>
                {
                    // Add the parameters that are not part of the entity key
                    foreach (var parameter in methodInfo.GetParameters().Where(p => Array.IndexOf(keys, p.Name) < 0))
                    {
                        var parameterType = parameter.ParameterType;
                        // If our parameter type is based on a CancellationToken then we will just leave it be
                        if (typeof(CancellationToken).IsAssignableFrom(parameterType))
                        {
                            continue;
                        }
                        var parameterEntitySet = builder.EntitySets.FirstOrDefault(es => es.ClrType == parameterType);
                        // Arrays and generic IEnumerable and IQueryable count as collections; the
                        // entity set is looked up again by their element type.
                        var isIEnumerable = parameterType.IsGenericType && typeof(IEnumerable<>).IsAssignableFrom(parameterType.GetGenericTypeDefinition());
                        var isIQueryable = parameterType.IsGenericType && typeof(IQueryable<>).IsAssignableFrom(parameterType.GetGenericTypeDefinition());
                        if (parameterType.IsArray || isIEnumerable || isIQueryable)
                        {
                            // Uses the array's element type, otherwise the first generic argument;
                            // for example, IEnumerable<Order> gives Order.
                            parameterType = parameterType.IsArray ? parameterType.GetElementType() : parameterType.GetGenericArguments()[0];
                            parameterEntitySet = builder.EntitySets.FirstOrDefault(es => es.ClrType == parameterType);
                            if (parameterEntitySet == null)
                            {
                                collectionParameterMethod.MakeGenericMethod(parameterType).Invoke(procedure, new[] { parameter.Name });
                            }
                            else
                            {
                                collectionEntityParameterMethod.MakeGenericMethod(parameterType).Invoke(procedure, new[] { parameter.Name });
                            }
                        }
                        else
                        {
                            if (parameterEntitySet == null)
                            {
                                // A non-entity single value uses the non-generic overload that
                                // takes the runtime type.
                                procedure.Parameter(parameterType, parameter.Name);
                            }
                            else
                            {
                                entityParameterMethod.MakeGenericMethod(parameterType).Invoke(procedure, new[] { parameter.Name });
                            }
                        }
                    }
                };
                var returnType = methodInfo.ReturnType;
                // An async method returning Task<T> is described by T. A non-generic Task is left
                // as is and handled further down.
                if (returnType.IsGenericType && typeof(Threading.Tasks.Task<>).IsAssignableFrom(returnType.GetGenericTypeDefinition()))
                {
                    returnType = returnType.GetGenericArguments()[0];
                }
                // Methods taking a key parameter are bound to a single entity, others to the collection
                var isKeyBound = keys.Intersect(methodInfo.GetParameters().Select(x => x.Name)).Any();
                // A method with HttpPost becomes an action even if it also carries HttpGet; only
                // methods with HttpGet alone become functions.
                if (method.httpPost != null)
                {
                    ActionConfiguration action;
                    if (!isKeyBound)
                    {
                        action = entityTypeConfiguration.Collection.Action(methodInfo.Name);
                    }
                    else
                    {
                        action = entityTypeConfiguration.Action(methodInfo.Name);
                    }
                    // Actions get parameters here but no return type.
                    addParameters(action);
                }
                else
                {
                    FunctionConfiguration function;
                    if (!isKeyBound)
                    {
                        function = entityTypeConfiguration.Collection.Function(methodInfo.Name);
                    }
                    else
                    {
                        function = entityTypeConfiguration.Function(methodInfo.Name);
                    }
                    // Entity set lookup uses the element type of a returned array or collection.
                    var childEntityType = returnType;
                    var isEnumerable = childEntityType.IsGenericType && typeof(IEnumerable<>).IsAssignableFrom(childEntityType.GetGenericTypeDefinition());
                    var isQueryable = childEntityType.IsGenericType && typeof(IQueryable<>).IsAssignableFrom(childEntityType.GetGenericTypeDefinition());
                    var isIterable = childEntityType.IsArray || isEnumerable || isQueryable;
                    if (isIterable)
                    {
                        childEntityType = childEntityType.IsArray ? childEntityType.GetElementType() : childEntityType.GetGenericArguments()[0];
                    }
                    // The entity set is looked up with the unwrapped element type, before the void
                    // substitution below.
                    var childEntitySet = builder.EntitySets.FirstOrDefault(es => es.ClrType == childEntityType);
                    // Treat any IHttpActionResults that have inferred a Task or ObjectContent as Actions
                    if (childEntityType == typeof(Threading.Tasks.Task) || typeof(IHttpActionResult).IsAssignableFrom(childEntityType) || typeof(HttpResponseMessage).IsAssignableFrom(childEntityType))
                    {
                        // A plain Task, IHttpActionResult or HttpResponseMessage carries no model
                        // type, so the function is declared as returning void.
                        childEntityType = typeof(void);
                    }
                    // For example, Task<IQueryable<Order>> with an entity set Orders for Order
                    // gives ReturnsCollectionFromEntitySet<Order>("Orders"); without such a set it
                    // gives ReturnsCollection<Order>().
                    if (isIterable)
                    {
                        if (childEntitySet == null)
                        {
                            returnsCollectionMethod.MakeGenericMethod(childEntityType).Invoke(function, null);
                        }
                        else
                        {
                            returnsCollectionFromEntitySetMethod.MakeGenericMethod(childEntityType).Invoke(function, new[] { childEntitySet.Name });
                        }
                    }
                    else
                    {
                        if (childEntitySet == null)
                        {
                            function.Returns(childEntityType);
                        }
                        else
                        {
                            returnsFromEntitySetMethod.MakeGenericMethod(childEntityType).Invoke(function, new[] { childEntitySet.Name });
                        }
                    }

                    addParameters(function);
                }
            }
            // Returns the same builder so calls can be chained.
            return builder;
        }

        /// <summary>
        /// Adds one entity set per public DbSet&lt;X&gt; property of T, named after the property;
        /// for example, a property Orders of type DbSet&lt;Order&gt; becomes entity set Orders with
        /// entity type Order.
        /// </summary>
        public static ODataModelBuilder AddEntitySetsForDbContext<T>(this ODataModelBuilder builder)
            where T : DbContext
        {
            foreach (var dbSet in typeof(T).GetProperties()
                                       .Where(x => x.PropertyType.IsGenericType && x.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>))
                                       .Select(x => new
                                       {
                                           Name = x.Name,
                                           DbSetType = x.PropertyType.GenericTypeArguments[0]
                                       })
            )
            {
                builder.AddEntitySet(dbSet.Name, builder.AddEntityType(dbSet.DbSetType));
            }
            // For any type that is being exposed via the OData endpoint
            // We want to remove any properties that are marked with an 'Ignore'
            // Attribute so we don't try to map them.
            foreach (var entityType in builder.StructuralTypes)
            {
                // This pass covers every structural type in the builder, including types added
                // before this call, not only the DbSet types.
                foreach (var property in entityType.ClrType
                                                   .GetProperties()
                                                   .Where(p => Attribute.IsDefined(p, typeof(JsonIgnoreAttribute))))
                {
                    entityType.RemoveProperty(property);
                }
            }
            return builder;
        }
    }
}
