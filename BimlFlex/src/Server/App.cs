/*
 * Starts an OWIN self-host that serves Web API and OData, and builds the HttpServer it runs.
 * CreateServer puts the context factory and every concrete controller in a LightInject container,
 * turns on OData query options, builds the EDM model from the context and adds the key routing
 * conventions ahead of the defaults. Web API asks the resolver for a scope per request, so each
 * controller lives for one request. Disposing App stops the host.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Web.Http;
using System.Web.Http.Dependencies;
using System.Web.Http.Filters;
using System.Web.OData;
using System.Web.OData.Builder;
using System.Web.OData.Routing.Conventions;
using BimlFlex.Data.Context;
using LightInject;
using Microsoft.AspNet.OData.Batch;
using Microsoft.AspNet.OData.Builder;
using Microsoft.AspNet.OData.Extensions;
using Microsoft.AspNet.OData.Formatter.Deserialization;
using Microsoft.AspNet.OData.Formatter.Serialization;
using Microsoft.AspNet.OData.Routing.Conventions;
using Microsoft.OData;
using Microsoft.OData.Edm;
using Microsoft.Owin.Hosting;
using Owin;
using Serilog;

namespace BimlFlex.Server
{
    /// <summary>
    /// Self-hosts the Web API and OData endpoints over OWIN until disposed.
    /// </summary>
    public class App : IDisposable
    {
        /// <summary>Single-key parameter names the controllers take instead of "key".</summary>
        static readonly string[] AlternateKeyNames = { "uid", "id", "name", "userid", "claimid", "userauthenticationkey" };

        /// <summary>
        /// The running host; disposing it stops listening.
        /// </summary>
        private readonly IDisposable _webApp;

        /// <summary>
        /// Listens on the address of the "BaseUri" setting.
        /// </summary>
        public App() : this(ConfigurationManager.AppSettings["BaseUri"])
        {
        }

        public App(string baseUri)
        {
            Log.Logger.Information("Starting web server at {BaseUri}", baseUri);
            // Every call of this factory makes a fresh AppDbContext.
            _webApp = WebApp.Start(baseUri, app => app.UseWebApi(CreateServer(() => new AppDbContext())));
        }

        /// <summary>
        /// The Web API server with its routes, OData model and services; each controller gets its
        /// contexts from the factory.
        /// </summary>
        public static HttpServer CreateServer(Func<AppDbContext> factory)
        {
            var config = new HttpConfiguration();
            var server = new HttpServer(config);

            var container = new ServiceContainer();
            // Registered as an instance so any controller whose constructor takes
            // Func<AppDbContext> receives this factory.
            container.RegisterInstance(factory);
            foreach (var controller in typeof(App).Assembly.GetTypes())
            {
                // Every concrete controller in this assembly is registered against its own type
                // with a per-request lifetime, so one instance serves one request and is disposed
                // with that request's scope.
                if (typeof(System.Web.Http.Controllers.IHttpController).IsAssignableFrom(controller) && !controller.IsAbstract)
                    container.Register(controller, controller, new PerRequestLifeTime());
            }
            config.DependencyResolver = new ContainerResolver(container);

            config.MapHttpAttributeRoutes();
            config.Filters.Add(new ValidationActionFilter());
            // Enables $count, $filter, $orderby, $expand and $select for all OData routes;
            // MaxTop(null) sets no upper bound on $top.
            config.Count().Filter().OrderBy().Expand().Select().MaxTop(null);
            // Applies OData query options to actions that return IQueryable, such as the
            // controllers' collection Get methods.
            config.AddODataQueryFilter();

            var builder = new ODataConventionModelBuilder();
            builder.AddEntitySetsForDbContext<AppDbContext>();
            // The procedures are bound once the conventions have found the entity keys.
            builder.OnModelCreating = modelBuilder => modelBuilder.RegisterODataProcedures(typeof(App).Assembly);
            var model = builder.GetEdmModel();

            var conventions = ODataRoutingConventions.CreateDefaultWithAttributeRouting("odata", config);
            // Inserting each at index 0 leaves the alternate-key convention first and the
            // composite-key one second, ahead of the defaults, so both are tried before the
            // default key routing.
            conventions.Insert(0, new CompositeKeyEntityRoutingConvention());
            conventions.Insert(0, new AlternateKeyEntityRoutingConvention(AlternateKeyNames));

            config.MapODataServiceRoute("odata", "odata", services => services
                .AddService(Microsoft.OData.ServiceLifetime.Singleton, sp => model)
                .AddService<IEnumerable<IODataRoutingConvention>>(Microsoft.OData.ServiceLifetime.Singleton, sp => conventions)
                .AddService<ODataBatchHandler>(Microsoft.OData.ServiceLifetime.Singleton, sp => new CustomODataBatchHandler(server))
                .AddService<ODataSerializerProvider>(Microsoft.OData.ServiceLifetime.Singleton, sp => new CustomODataSerializerProvider(sp))
                .AddService<ODataDeserializerProvider>(Microsoft.OData.ServiceLifetime.Singleton, sp => new CustomODataDeserializerProvider(sp)));
            // Runs configuration setup now, so route or service errors show here rather than on
            // the first request.
            config.EnsureInitialized();
            return server;
        }

        public void Dispose()
        {
            Log.Logger.Information("Stopping web server");
            _webApp.Dispose();
        }

        /// <summary>Resolves controllers and their constructor arguments from the container.</summary>
        private class ContainerResolver : IDependencyResolver
        {
            private readonly IServiceContainer _container;
            private readonly Scope _scope;

            public ContainerResolver(IServiceContainer container, Scope scope = null)
            {
                _container = container;
                _scope = scope;
            }

            /// <summary>
            /// Returns null for unregistered types, which tells Web API to use its own default
            /// service.
            /// </summary>
            public object GetService(Type serviceType) => _container.CanGetInstance(serviceType, string.Empty) ? _container.GetInstance(serviceType) : null;

            public IEnumerable<object> GetServices(Type serviceType) => _container.GetAllInstances(serviceType);

            /// <summary>
            /// Each scope wraps a new LightInject scope; per-request registrations live until it is
            /// disposed.
            /// </summary>
            public IDependencyScope BeginScope() => new ContainerResolver(_container, _container.BeginScope());

            /// <summary>
            /// The root resolver has no scope, so disposing it leaves the container alone.
            /// </summary>
            public void Dispose() => _scope?.Dispose();
        }
    }
}
