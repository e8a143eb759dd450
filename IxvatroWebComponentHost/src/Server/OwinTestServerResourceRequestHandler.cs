/*
 * Supplies a fresh OwinTestServerResourceHandler, sharing one TestServer, for every request that
 * IxvatroResourceHandler routes here, so requests never share response state.
 */
namespace Ixvatro.WebComponentHost.Server
{
    using global::CefSharp;
    using CefSharp.Handler;
    using Microsoft.Owin.Testing;

    public class OwinTestServerResourceRequestHandler : ResourceRequestHandler
    {
        TestServer _testServer;

        public OwinTestServerResourceRequestHandler(TestServer testServer)
        {
            _testServer = testServer;
        }

        protected override IResourceHandler GetResourceHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request)
        {
            return new OwinTestServerResourceHandler(_testServer);
        }
    }
}
