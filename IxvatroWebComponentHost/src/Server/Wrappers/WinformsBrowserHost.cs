/*
 * Adapts a WinForms CefSharp browser control to IBrowserHost. It forwards the control's loading
 * events as this library's event args with the host as sender, registers objects for JavaScript
 * with the chosen name casing, and passes scripts straight to the control.
 */
using System;
using CefSharp;
using CefSharp.WinForms;

namespace Ixvatro.WebComponentHost.Server.Wrappers
{
    public class WinformsBrowserHost : IBrowserHost
    {
        public WinformsBrowserHost(ChromiumWebBrowser browser)
        {
            BrowserControl = browser;
            BrowserControl.LoadingStateChanged += (sender, e) => LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs(e.IsLoading));
        }

        public ChromiumWebBrowser BrowserControl { get; private set; }

        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;

        public void RegisterJsObject(string name, object objectToBind, bool camelCaseJavascriptNames)
        {
            BrowserControl.JavascriptObjectRepository.Register(name, objectToBind, options: new BindingOptions { CamelCaseJavascriptNames = camelCaseJavascriptNames });
        }

        public void ExecuteScriptAsync(string script)
        {
            BrowserControl.ExecuteScriptAsync(script);
        }
    }
}
