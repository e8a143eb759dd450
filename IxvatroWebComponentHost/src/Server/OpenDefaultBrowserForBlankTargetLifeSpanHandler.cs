/*
 * Stops pages from opening popup windows in CEF. Every popup is cancelled, and absolute http or
 * https targets are opened with the operating system's default handler instead.
 */
using System;
using CefSharp;

namespace Ixvatro.WebComponentHost.Server
{
    public class OpenDefaultBrowserForBlankTargetLifeSpanHandler : ILifeSpanHandler
    {
        public bool DoClose(IWebBrowser chromiumWebBrowser, IBrowser browser)
        {
            // Returning false lets CEF close the browser normally.
            return false;
        }

        public void OnAfterCreated(IWebBrowser chromiumWebBrowser, IBrowser browser)
        {
        }

        public void OnBeforeClose(IWebBrowser chromiumWebBrowser, IBrowser browser)
        {
        }

        public bool OnBeforePopup(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings, ref bool noJavascriptAccess, out IWebBrowser newBrowser)
        {
            if (Uri.TryCreate(targetUrl, UriKind.Absolute, out var targetUri)
                && (targetUri.Scheme == Uri.UriSchemeHttp || targetUri.Scheme == Uri.UriSchemeHttps))
            {
                // Targets with any other scheme are dropped without being opened.
                System.Diagnostics.Process.Start(targetUri.AbsoluteUri);
            }
            newBrowser = null;
            // Returning true cancels the popup, and newBrowser is null because no browser is
            // created.
            return true;
        }
    }
}
