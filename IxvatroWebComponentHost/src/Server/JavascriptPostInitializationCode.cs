/*
 * Registers itself as a bound object under a unique name. After every completed page load it
 * defines GlobalEnvironment.hostInitializationMethods[name] as a function wrapping its Javascript,
 * which page code can then call.
 */
using System;
using System.Globalization;
using Ixvatro.WebComponentHost.Server.Wrappers;

namespace Ixvatro.WebComponentHost.Server
{
    public class JavascriptPostInitializationCode : IDisposable
    {
        protected string JavascriptBoundObjectName { get; private set; }
        protected string Javascript { get; set; }

        protected IBrowserHost WebBrowser { get; private set; }

        public JavascriptPostInitializationCode(IBrowserHost webBrowser, string javascript)
            : this(webBrowser)
        {
            Javascript = javascript;
        }

        public JavascriptPostInitializationCode(IBrowserHost webBrowser)
        {
            // Format N gives 32 hex digits without dashes, so the name is a valid script
            // identifier.
            JavascriptBoundObjectName = "__bound" + Guid.NewGuid().ToString("N");
            WebBrowser = webBrowser;
            WebBrowser.RegisterJsObject(JavascriptBoundObjectName, this, true);
           
            WebBrowser.LoadingStateChanged += OnLoadingStateChanged;
        }

        private void OnLoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
        {
            // Repeated on each completed load, because navigation discards all script state.
            if (!e.IsLoading)
            {
                // A null Javascript gives an empty function body.
                var initializationCodeMethodCreationCode = string.Format(CultureInfo.InvariantCulture, "GlobalEnvironment.hostInitializationMethods['{0}'] = function() {{ {1} }};", JavascriptBoundObjectName, Javascript);
                WebBrowser.ExecuteScriptAsync(initializationCodeMethodCreationCode);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the load subscription is removed; the bound object stays registered.
                WebBrowser.LoadingStateChanged -= OnLoadingStateChanged;
            }
        }
    }
}
