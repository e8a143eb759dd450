// Stand-in for Microsoft.Owin (not served here): typed views of the OWIN environment dictionary,
// and the Run extension over them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Owin;

namespace Microsoft.Owin
{
    public interface IOwinContext
    {
        IOwinRequest Request { get; }
        IOwinResponse Response { get; }
    }

    public interface IOwinRequest
    {
        string Method { get; }
        PathString Path { get; }
        Uri Uri { get; }
        IDictionary<string, string[]> Headers { get; }
        Stream Body { get; }
    }

    public interface IOwinResponse
    {
        int StatusCode { get; set; }
        string ReasonPhrase { get; set; }
        string ContentType { get; set; }
        IDictionary<string, string[]> Headers { get; }
        Stream Body { get; }
    }

    public struct PathString
    {
        public PathString(string value) { Value = value; }
        public string Value { get; }
        /// <summary>
        /// Gives the raw value, whereas Microsoft.Owin's PathString escapes it as a URI component,
        /// so the Uri below is built from the unescaped path.
        /// </summary>
        public override string ToString() => Value ?? string.Empty;
    }

    public class OwinContext : IOwinContext, IOwinRequest, IOwinResponse
    {
        public OwinContext(IDictionary<string, object> environment) { Environment = environment; }

        public IDictionary<string, object> Environment { get; }
        public IOwinRequest Request => this;
        public IOwinResponse Response => this;

        T Get<T>(string key) => Environment.TryGetValue(key, out var value) && value != null ? (T)value : default(T);

        public string Method => Get<string>("owin.RequestMethod");
        public string Scheme => Get<string>("owin.RequestScheme");
        public PathString PathBase => new PathString(Get<string>("owin.RequestPathBase"));
        public PathString Path => new PathString(Get<string>("owin.RequestPath"));
        public string QueryString => Get<string>("owin.RequestQueryString");
        IDictionary<string, string[]> IOwinRequest.Headers => Get<IDictionary<string, string[]>>("owin.RequestHeaders");
        Stream IOwinRequest.Body => Get<Stream>("owin.RequestBody");

        public Uri Uri
        {
            get
            {
                var headers = ((IOwinRequest)this).Headers;
                var host = headers != null && headers.TryGetValue("Host", out var h) ? h.First() : "localhost";
                var query = string.IsNullOrEmpty(QueryString) ? "" : "?" + QueryString;
                return new Uri(Scheme + "://" + host + PathBase + Path + query);
            }
        }

        public int StatusCode
        {
            get => Environment.TryGetValue("owin.ResponseStatusCode", out var code) ? (int)code : 200;
            set => Environment["owin.ResponseStatusCode"] = value;
        }

        public string ReasonPhrase
        {
            get => Get<string>("owin.ResponseReasonPhrase");
            set => Environment["owin.ResponseReasonPhrase"] = value;
        }

        IDictionary<string, string[]> IOwinResponse.Headers => Get<IDictionary<string, string[]>>("owin.ResponseHeaders");

        public string ContentType
        {
            get => ((IOwinResponse)this).Headers.TryGetValue("Content-Type", out var value) ? value.First() : null;
            set => ((IOwinResponse)this).Headers["Content-Type"] = new[] { value };
        }

        /// <summary>
        /// Read-only here, whereas Microsoft.Owin lets middleware replace the response body stream.
        /// </summary>
        Stream IOwinResponse.Body
        {
            get => Get<Stream>("owin.ResponseBody");
        }

        /// <summary>A new environment for one request, with empty response headers and body.</summary>
        public static IDictionary<string, object> CreateEnvironment(string method, Uri uri, IDictionary<string, string[]> headers, Stream body, Stream responseBody)
        {
            return new Dictionary<string, object>(StringComparer.Ordinal)
            {
                ["owin.Version"] = "1.0",
                ["owin.RequestMethod"] = method,
                ["owin.RequestScheme"] = uri.Scheme,
                ["owin.RequestPathBase"] = "",
                ["owin.RequestPath"] = Uri.UnescapeDataString(uri.AbsolutePath),
                ["owin.RequestQueryString"] = uri.Query.TrimStart('?'),
                ["owin.RequestHeaders"] = headers,
                ["owin.RequestBody"] = body ?? Stream.Null,
                ["owin.ResponseHeaders"] = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase),
                ["owin.ResponseBody"] = responseBody,
                ["owin.CallCancelled"] = System.Threading.CancellationToken.None,
            };
        }
    }
}

namespace Owin
{
    using AppFunc = Func<IDictionary<string, object>, Task>;

    public static class AppBuilderUseExtensions
    {
        public static void Run(this IAppBuilder app, Func<IOwinContext, Task> handler)
        {
            app.Use(new Func<AppFunc, AppFunc>(next => env => handler(new OwinContext(env))));
        }
    }
}
