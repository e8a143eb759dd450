// Stand-in for Web API's OWIN bridge (package Microsoft.AspNet.WebApi.Owin, not served here): runs
// an HttpServer for each OWIN request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using Microsoft.Owin;

namespace Owin
{
    using AppFunc = Func<IDictionary<string, object>, Task>;

    public static class WebApiAppBuilderExtensions
    {
        public static IAppBuilder UseWebApi(this IAppBuilder builder, HttpServer httpServer)
        {
            var invoker = new HttpMessageInvoker(httpServer);
            return builder.Use(new Func<AppFunc, AppFunc>(next => async env =>
            {
                var context = new OwinContext(env);
                var request = new HttpRequestMessage(new HttpMethod(context.Request.Method), context.Request.Uri);
                request.Content = new StreamContent(context.Request.Body);
                request.Properties["MS_IsLocal"] = new Lazy<bool>(() => env.TryGetValue("server.IsLocal", out var local) && (bool)local);
                foreach (var header in context.Request.Headers)
                {
                    if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value))
                        request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
                using (request)
                using (var response = await invoker.SendAsync(request, CancellationToken.None))
                {
                    // Here, a 404 with no content falls through to the next component. Web API's
                    // adapter falls through only when no route matched, and forwards the OWIN
                    // call's cancellation instead of None.
                    if (response.StatusCode == System.Net.HttpStatusCode.NotFound && response.Content == null)
                    {
                        await next(env);
                        return;
                    }
                    context.Response.StatusCode = (int)response.StatusCode;
                    context.Response.ReasonPhrase = response.ReasonPhrase;
                    var headers = response.Headers.AsEnumerable();
                    if (response.Content != null)
                        headers = headers.Concat(response.Content.Headers);
                    foreach (var header in headers)
                        context.Response.Headers[header.Key] = header.Value.ToArray();
                    if (response.Content != null)
                        await response.Content.CopyToAsync(context.Response.Body);
                }
            }));
        }
    }
}
