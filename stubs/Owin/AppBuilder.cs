// Stand-in for OWIN's IAppBuilder (package Owin, not served here): a pipeline of middleware
// over the OWIN environment dictionary.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Owin
{
    using AppFunc = Func<IDictionary<string, object>, Task>;

    public interface IAppBuilder
    {
        IAppBuilder Use(object middleware, params object[] args);
    }

    public class AppBuilder : IAppBuilder
    {
        private readonly List<Func<AppFunc, AppFunc>> _middleware = new List<Func<AppFunc, AppFunc>>();

        /// <summary>Takes a Func&lt;AppFunc, AppFunc&gt;; other forms are not used here.</summary>
        public IAppBuilder Use(object middleware, params object[] args)
        {
            var func = middleware as Func<AppFunc, AppFunc>;
            if (func == null)
                throw new NotSupportedException("Middleware of type " + middleware.GetType() + " is not supported.");
            _middleware.Add(func);
            return this;
        }

        public AppFunc Build()
        {
            AppFunc app = env =>
            {
                env["owin.ResponseStatusCode"] = 404;
                return Task.FromResult(0);
            };
            for (int i = _middleware.Count - 1; i >= 0; i--)
                app = _middleware[i](app);
            return app;
        }

        /// <summary>Builds the app of a start-up class T: its Configuration(IAppBuilder) method.</summary>
        public static AppFunc Create<TStartup>()
        {
            return Create(app => typeof(TStartup).GetMethod("Configuration").Invoke(Activator.CreateInstance(typeof(TStartup)), new object[] { app }));
        }

        public static AppFunc Create(Action<IAppBuilder> startup)
        {
            var builder = new AppBuilder();
            startup(builder);
            return builder.Build();
        }
    }
}
