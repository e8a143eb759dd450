/*
 * Hosts a web server inside an Azure worker role. OnStart reads the "HttpEndpoint" instance
 * endpoint, builds a base address from it and starts BimlFlex.Server.App there. Run blocks the
 * role thread in a loop that logs once a second until the token is cancelled. OnStop disposes the
 * app, cancels that token and waits on runCompleteEvent, so shutdown cannot finish before Run has
 * returned.
 */
using Microsoft.WindowsAzure.ServiceRuntime;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Serilog;

namespace CT
{
    public class WorkerRole : RoleEntryPoint
    {
        private readonly CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
        /// <summary>
        /// Set in Run's finally block, so OnStop's wait still ends if RunAsync throws.
        /// </summary>
        private readonly ManualResetEvent runCompleteEvent = new ManualResetEvent(false);

        /// <summary>
        /// Stays null if OnStart fails before the app is built, hence the null check in OnStop.
        /// </summary>
        private System.IDisposable _app = null;

        public override void Run()
        {
            Log.Logger.Information("BimlFlexWorkerRole is running");

            try
            {
                this.RunAsync(this.cancellationTokenSource.Token).Wait();
            }
            finally
            {
                this.runCompleteEvent.Set();
            }
        }

        public override bool OnStart()
        {

            // Set the maximum number of concurrent connections
            ServicePointManager.DefaultConnectionLimit = 12;

            var endpoint = RoleEnvironment.CurrentRoleInstance.InstanceEndpoints["HttpEndpoint"];
            var baseUri = string.Format("{0}://{1}", endpoint.Protocol, endpoint.IPEndpoint);
            Log.Logger.Information(string.Format("Starting OWIN at {0}", baseUri), "Information");
            _app = new BimlFlex.Server.App(baseUri);

            bool result = base.OnStart();

            Log.Logger.Information("BimlFlexWorkerRole has been started");
            return result;
        }

        public override void OnStop()
        {
            Log.Logger.Information("BimlFlexWorkerRole is stopping");

            if (_app != null)
            {
                _app.Dispose();
            }
            
            this.cancellationTokenSource.Cancel();
            this.runCompleteEvent.WaitOne();

            base.OnStop();

            Log.Logger.Information("BimlFlexWorkerRole has stopped");
        }

        private async Task RunAsync(CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                Log.Logger.Information("Working");
                await Task.Delay(1000);
            }
        }
    }
}
