/*
 * After the base entity convention picks an action, splits a composite key route value of the form
 * Name=value,Name=value into separate route values, so action parameters can bind to each key part
 * by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http.Controllers;
using Microsoft.AspNet.OData.Routing;
using Microsoft.AspNet.OData.Routing.Conventions;

namespace System.Web.OData.Routing.Conventions
{
    public class CompositeKeyEntityRoutingConvention : EntityRoutingConvention
    {
        public override string SelectAction(ODataPath odataPath, HttpControllerContext controllerContext, ILookup<string, HttpActionDescriptor> actionMap)
        {
            var action = base.SelectAction(odataPath, controllerContext, actionMap);
            if (action != null)
            {
                IDictionary<string, object> rd = controllerContext.RouteData.Values;
                if (rd.ContainsKey(ODataRouteConstants.Key))
                {
                    // A key value that is not a string gives null and leaves route data unchanged.
                    var key = (rd[ODataRouteConstants.Key] as string)?.Split(',');
                    if (key == null || !key.Any())
                        return action;
                    foreach (var kv in key)
                    {
                        var kvParts = kv.Split('=');
                        // For example, OrderId=5,Line=2 adds OrderId "5" and Line "2" as trimmed
                        // strings. A single key such as 5 has no '=' and adds nothing.
                        if (kvParts != null && kvParts.Length == 2)
                        {
                            var keyName = kvParts[0].Trim();
                            var keyValue = kvParts[1].Trim();
                            rd.Add(keyName, keyValue);
                        }
                    }
                }
            }
            return action;
        }
    }
}
