// Stand-in for Microsoft.Owin.Testing (not served here): runs an OWIN app in memory behind an
// HttpClient.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Owin;

namespace Microsoft.Owin.Testing
{
    using AppFunc = Func<IDictionary<string, object>, Task>;

    public class TestServer : IDisposable
    {
        private readonly AppFunc _app;

        private TestServer(AppFunc app)
        {
            _app = app;
            HttpClient = new HttpClient(new OwinClientHandler(app)) { BaseAddress = new Uri("http://localhost/") };
        }

        public HttpClient HttpClient { get; }

        public static TestServer Create<TStartup>()
        {
            return new TestServer(AppBuilder.Create<TStartup>());
        }

        public static TestServer Create(Action<IAppBuilder> startup)
        {
            return new TestServer(AppBuilder.Create(startup));
        }

        public void Dispose()
        {
            HttpClient.Dispose();
        }

        private sealed class OwinClientHandler : HttpMessageHandler
        {
            private readonly AppFunc _app;

            public OwinClientHandler(AppFunc app) { _app = app; }

            /// <summary>
            /// This stub ignores the cancellation token and buffers the whole response before
            /// returning it. Microsoft.Owin.Testing instead cancels the request with the token and
            /// returns once the response starts.
            /// </summary>
            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                var headers = request.Headers.Concat(request.Content?.Headers ?? Enumerable.Empty<KeyValuePair<string, IEnumerable<string>>>())
                    .ToDictionary(h => h.Key, h => h.Value.ToArray(), StringComparer.OrdinalIgnoreCase);
                headers["Host"] = new[] { request.RequestUri.Authority };
                var body = request.Content == null ? Stream.Null : await request.Content.ReadAsStreamAsync();
                var responseBody = new MemoryStream();
                var env = OwinContext.CreateEnvironment(request.Method.Method, request.RequestUri, headers, body, responseBody);
                await _app(env);
                var context = new OwinContext(env);
                responseBody.Position = 0;
                var response = new HttpResponseMessage((HttpStatusCode)context.Response.StatusCode)
                {
                    RequestMessage = request,
                    Content = new StreamContent(responseBody),
                };
                if (context.Response.ReasonPhrase != null)
                    response.ReasonPhrase = context.Response.ReasonPhrase;
                foreach (var header in context.Response.Headers)
                {
                    if (!response.Headers.TryAddWithoutValidation(header.Key, header.Value))
                        response.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
                return response;
            }
        }
    }
}
