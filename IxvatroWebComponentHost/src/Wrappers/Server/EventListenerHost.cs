/*
 * Wraps one browser host for a component. HostEvent messages from the page become
 * BrowserEventFired events, and initialization data is pushed into the page once the page has
 * loaded and data has been supplied, in whichever order those two happen.
 */
using System;
using Ixvatro.WebComponentHost.Server;
using Ixvatro.WebComponentHost.Server.Wrappers;

namespace Ixvatro.WebComponentHost.Wrappers.Server
{
    using System.Web;
    using System.Windows.Forms;

    public class EventListenerHost
    {
        public BrowserInitializationData InitializationData;

        public IBrowserHost Browser { get; set; }
        public bool BrowserIsInitialized { get; set; }
        public bool BrowserIsLoaded { get; set; }

        public event EventHandler<BrowserEventArgs> BrowserEventFired;

        public EventListenerHost(IBrowserHost browser)
        {
            Browser = browser;
            InitializationData = null;

            // The handler object is not stored; the browser's load subscription keeps it alive.
            new JavascriptStringEventHandler(Browser, "GlobalEnvironment.eventHandler", "HostEvent", BrowserEventReceived);

            Browser.LoadingStateChanged+=LoadingStateChanged;

            // The mode comes from the factory singleton, so in WinForms mode Browser must be a
            // WinformsBrowserHost.
            if (!BrowserHostFactory.Instance.IsWpfHost)
            {
                ((WinformsBrowserHost) Browser).BrowserControl.VisibleChanged += VisibleChanged;
            }
        }

        private void BrowserEventReceived(object sender, string data)
        {
            // Splits at the first '|', so "save|a|b" gives event save with data a|b. A message
            // without '|' makes Substring throw.
            var separatorIndex = data.IndexOf('|');
            var eventName = data.Substring(0, separatorIndex);
            var eventData = data.Substring(separatorIndex + 1);
            BrowserEventFired?.Invoke(sender, new BrowserEventArgs { Data = eventData, EventName = eventName });
        }

        public void SetInitializationData(BrowserInitializationData data)
        {
            InitializationData = data;
            InitializeComponent();
        }

        /// <summary>
        /// Runs only once, after both the load and the data. Name and component are escaped as
        /// script strings, the script runs as given, and onHostInitialization is called last. Data
        /// set after initialization is stored but not applied.
        /// </summary>
        private void InitializeComponent()
        {
            if (BrowserIsLoaded && !BrowserIsInitialized && InitializationData != null)
            {
                BrowserIsInitialized = true;

                Browser.ExecuteScriptAsync(string.Format("GlobalEnvironment.name = '{0}';", HttpUtility.JavaScriptStringEncode(InitializationData.Name)));
                Browser.ExecuteScriptAsync(string.Format("GlobalEnvironment.component = '{0}';", HttpUtility.JavaScriptStringEncode(InitializationData.Component)));
                Browser.ExecuteScriptAsync(InitializationData.InitializationScript);
                Browser.ExecuteScriptAsync("GlobalEnvironment.onHostInitialization();");
            }
        }

        private void VisibleChanged(object sender, EventArgs e)
        {
            var isVisible = ((Control) sender).Visible;
        }

        private void LoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
        {
            if (!e.IsLoading)
            {
                // Stays true for all later loads.
                this.BrowserIsLoaded = true;

                if (InitializationData != null)
                {
                    InitializeComponent();
                }
            }
        }
    }
}
