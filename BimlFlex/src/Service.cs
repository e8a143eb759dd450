/*
 * Hosts any disposable type T as a Windows service: OnStart logs and creates the instance, and
 * OnStop logs and disposes of it.
 */
using Serilog;
using System;
using System.ServiceProcess;

namespace BimlFlex
{
    public class Service<T> : ServiceBase where T : IDisposable, new()
    {
        private IDisposable _app;

        protected override void OnStart(string[] args)
        {
            Log.Logger.Information("Starting " + typeof(T).FullName + " Windows service.");
            _app = new T();
        }

        protected override void OnStop()
        {
            Log.Logger.Information("Stopping " + typeof(T).FullName + " Windows service.");
            if (_app != null) {
                _app.Dispose();
                // Cleared so a repeated stop does not dispose of the instance twice.
                _app = null;
            }
        }
    }
}
