using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.OData.Routing;
using System.Web.OData.Routing.Conventions;

namespace System.Web.OData.Routing.Conventions
{
    /// <summary>
    /// Copies a single key value under each configured alternate name so actions can take the key
    /// under a different parameter name.
    /// </summary>
    public class AlternateKeyEntityRoutingConvention : EntityRoutingConvention
    {
        private readonly string[] _alternateKeyNames;

        public AlternateKeyEntityRoutingConvention(string[] alternateKeyNames)
        {
            this._alternateKeyNames = alternateKeyNames;
        }

        public override string SelectAction(ODataPath odataPath, HttpControllerContext controllerContext, ILookup<string, HttpActionDescriptor> actionMap)
        {
            // Only paths that start with an entity set followed by a key are handled.
            if (odataPath.PathTemplate.StartsWith("~/entityset/key", StringComparison.InvariantCultureIgnoreCase))
            {
                var keySegment = odataPath.Segments[1] as KeyValuePathSegment;
                if (keySegment != null)
                {
                    IDictionary<string, object> rd = controllerContext.RouteData.Values;
                    // An existing value under an alternate name is kept and not overwritten.
                    rd[ODataRouteConstants.Key] = keySegment.Value;
                    foreach (var altName in _alternateKeyNames)
                    {
                        if (!rd.ContainsKey(altName))
                            rd.Add(altName, keySegment.Value);
                    }
                }
            }
            // Returning null lets later conventions choose the action. This one only adds route
            // values.
            return null;
        }
    }
}
