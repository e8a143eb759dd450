/*
 * Base for OData controllers. The constructor takes one AppDbContext from an injected factory.
 * Initialize, which Web API calls before the action, turns off proxy creation and copies an
 * optional Global-Filter header onto that context.
 */
using BimlFlex.Data.Context;
using BimlFlex.Security;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http.Controllers;
using Microsoft.AspNet.OData;

namespace BimlFlex.Server.Controller
{
    [ScopeAuthorize]
    public abstract class AppODataController : ODataController
    {
        protected readonly AppDbContext _db;

        readonly JsonSerializerSettings jsonSettings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
        };
        public AppODataController(Func<AppDbContext> factory)
        {
            _db = factory();
        }

        protected override void Initialize(HttpControllerContext controllerContext)
        {
            // Runs first because it attaches the controller context, which this.Request below
            // needs.
            base.Initialize(controllerContext);

            _db.Configuration.ProxyCreationEnabled = false;

            // Only the first header value is deserialized; malformed JSON throws, and the request
            // fails before any action runs.
            if (this.Request.Headers.TryGetValues("Global-Filter", out var headerValues) && headerValues != null)
            {
                _db.globalFilter = JsonConvert.DeserializeObject<GlobalFilter>(headerValues.FirstOrDefault(), jsonSettings);
            }
        }
    }
}
