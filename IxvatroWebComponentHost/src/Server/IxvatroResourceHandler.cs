/*
 * Decides for each request whether CEF loads it normally or through the in-process OWIN
 * TestServer. Requests over http or https for host WebComponentHost or localhost, and all ws and
 * wss requests, get a handler bound to the TestServer; everything else returns null.
 */
using System;
using CefSharp;
using CefSharp.Handler;
using Microsoft.Owin.Testing;

namespace Ixvatro.WebComponentHost.Server
{
    public class IxvatroResourceHandler : RequestHandler
    {
        private readonly TestServer _testServer;

        public IxvatroResourceHandler(TestServer testServer)
        {
            _testServer = testServer;
        }

        protected override IResourceRequestHandler GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling)
        {
            var url = new Uri(request.Url);
            var isHttp = String.Equals(url.Scheme, "http", StringComparison.OrdinalIgnoreCase)
                         || String.Equals(url.Scheme, "https", StringComparison.OrdinalIgnoreCase);

            // Host names compare case-insensitively, so webcomponenthost also matches.
            var isIxvatro = String.Equals(url.Host, "WebComponentHost", StringComparison.OrdinalIgnoreCase);
            var isLocal = String.Equals(url.Host, "localhost", StringComparison.OrdinalIgnoreCase);
            
            if(isHttp && isIxvatro)
            {
                return new OwinTestServerResourceRequestHandler(this._testServer);
            }

            if (isHttp && isLocal)
            {
                return new OwinTestServerResourceRequestHandler(this._testServer);
            }

            // Uri lower-cases the scheme, so this ordinal comparison also matches WS.
            if (url.Scheme == "ws" || url.Scheme == "wss")
            {
                return new OwinTestServerResourceRequestHandler(this._testServer);
            }

            // Null lets CEF fetch the request over the network as usual.
            return null;
        }

        public bool HasHandlers { get { return true; } }
    }
}
