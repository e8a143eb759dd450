// Stand-in for Microsoft.Owin.Hosting (not served here): serves an OWIN app on HttpListener.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Microsoft.Owin;
using Owin;

namespace Microsoft.Owin.Hosting
{
    using AppFunc = Func<IDictionary<string, object>, Task>;

    public static class WebApp
    {
        public static IDisposable Start(string url, Action<IAppBuilder> startup)
        {
            return new ListenerHost(url, AppBuilder.Create(startup));
        }

        private sealed class ListenerHost : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();
            private readonly AppFunc _app;

            public ListenerHost(string url, AppFunc app)
            {
                _app = app;
                _listener.Prefixes.Add(url.EndsWith("/") ? url : url + "/");
                _listener.Start();
                Task.Run(Listen);
            }

            private async Task Listen()
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await _listener.GetContextAsync(); }
                    catch (Exception) { return; }
                    var _ = Task.Run(() => Serve(context));
                }
            }

            private async Task Serve(HttpListenerContext context)
            {
                var request = context.Request;
                var response = context.Response;
                var headers = request.Headers.AllKeys.ToDictionary(k => k, k => request.Headers.GetValues(k), StringComparer.OrdinalIgnoreCase);
                var body = new MemoryStream();
                var env = OwinContext.CreateEnvironment(request.HttpMethod, request.Url, headers, request.InputStream, body);
                env["server.IsLocal"] = request.IsLocal;
                var owin = new OwinContext(env);
                try
                {
                    await _app(env);
                    // Only the status code is copied, so the reason phrase is dropped and the body
                    // is buffered. Microsoft.Owin.Hosting passes the reason phrase on to
                    // HttpListener.
                    response.StatusCode = owin.Response.StatusCode;
                    foreach (var header in owin.Response.Headers)
                    {
                        if (header.Key.Equals("Content-Length", StringComparison.OrdinalIgnoreCase) || header.Key.Equals("Transfer-Encoding", StringComparison.OrdinalIgnoreCase))
                            continue;
                        foreach (var value in header.Value)
                            response.AddHeader(header.Key, value);
                    }
                }
                catch (Exception ex)
                {
                    response.StatusCode = 500;
                    body.SetLength(0);
                    var text = System.Text.Encoding.UTF8.GetBytes(ex.ToString());
                    body.Write(text, 0, text.Length);
                }
                response.ContentLength64 = body.Length;
                body.Position = 0;
                await body.CopyToAsync(response.OutputStream);
                response.Close();
            }

            public void Dispose()
            {
                _listener.Stop();
                _listener.Close();
            }
        }
    }
}
