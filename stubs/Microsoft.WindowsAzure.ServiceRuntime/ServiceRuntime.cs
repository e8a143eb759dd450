// Stand-in for Azure's Microsoft.WindowsAzure.ServiceRuntime: the host that loads a worker role is
// not rebuilt. A role's endpoints come from the appSettings "Endpoint.<name>" (for example
// "Endpoint.HttpEndpoint" = "http://127.0.0.1:8081") of the running program.
using System.Collections.Generic;
using System.Configuration;
using System.Net;

namespace Microsoft.WindowsAzure.ServiceRuntime
{
    public abstract class RoleEntryPoint
    {
        public virtual bool OnStart() { return true; }
        /// <summary>
        /// Returns at once, whereas Azure's default Run blocks for the life of the role.
        /// </summary>
        public virtual void Run() { }
        public virtual void OnStop() { }
    }

    public static class RoleEnvironment
    {
        public static RoleInstance CurrentRoleInstance { get; } = new RoleInstance();
    }

    public class RoleInstance
    {
        public IDictionary<string, RoleInstanceEndpoint> InstanceEndpoints
        {
            get
            {
                var endpoints = new Dictionary<string, RoleInstanceEndpoint>();
                foreach (string key in ConfigurationManager.AppSettings.AllKeys)
                {
                    if (key.StartsWith("Endpoint."))
                    {
                        var uri = new System.Uri(ConfigurationManager.AppSettings[key]);
                        // Uses the host's first DNS address, re-read on every call.
                        var address = Dns.GetHostAddresses(uri.Host)[0];
                        endpoints[key.Substring("Endpoint.".Length)] = new RoleInstanceEndpoint { Protocol = uri.Scheme, IPEndpoint = new IPEndPoint(address, uri.Port) };
                    }
                }
                return endpoints;
            }
        }
    }

    public class RoleInstanceEndpoint
    {
        public string Protocol { get; set; }
        public IPEndPoint IPEndpoint { get; set; }
    }
}
