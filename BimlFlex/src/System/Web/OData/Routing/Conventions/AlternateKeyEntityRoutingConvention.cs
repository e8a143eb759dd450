/*
 * Copies the key of an entity-by-key OData request into route data, under the standard key name
 * and under each configured alternate name. Returning null leaves the choice of action to other
 * routing conventions, so the only effect is the route values written for them to read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http.Controllers;
using Microsoft.AspNet.OData.Routing;
using Microsoft.AspNet.OData.Routing.Conventions;
using Microsoft.OData;
using KeySegment = Microsoft.OData.UriParser.KeySegment;

namespace System.Web.OData.Routing.Conventions
{
    public class AlternateKeyEntityRoutingConvention : EntityRoutingConvention
    {
        /// <summary>
        /// Route value names that also receive the key; a name already present in route data keeps
        /// its value.
        /// </summary>
        private readonly string[] _alternateKeyNames;

        public AlternateKeyEntityRoutingConvention(string[] alternateKeyNames)
        {
            this._alternateKeyNames = alternateKeyNames;
        }

        public override string SelectAction(ODataPath odataPath, HttpControllerContext controllerContext, ILookup<string, HttpActionDescriptor> actionMap)
        {
            if (odataPath.PathTemplate.StartsWith("~/entityset/key", StringComparison.InvariantCultureIgnoreCase))
            {
                // In an ~/entityset/key path the key is the second segment; any other segment type
                // leaves route data unchanged.
                var keySegment = odataPath.Segments[1] as KeySegment;
                if (keySegment != null)
                {
                    // The key as written in the URI: "value", or "Name=value,..." for a composite key.
                    var keyValue = string.Join(",", keySegment.Keys.Select(k => (keySegment.Keys.Count() > 1 ? k.Key + "=" : "") + ODataUriUtils.ConvertToUriLiteral(k.Value, ODataVersion.V4)));
                    IDictionary<string, object> rd = controllerContext.RouteData.Values;
                    rd[ODataRouteConstants.Key] = keyValue;
                    foreach (var altName in _alternateKeyNames)
                    {
                        if (!rd.ContainsKey(altName))
                            rd.Add(altName, keyValue);
                    }
                }
            }
            return null;
        }
    }
}
