/*
 * A process-wide singleton that starts CEF, pairs it with an in-process OWIN TestServer that
 * answers the browsers' page requests, and hands out browser hosts of one kind, WPF or WinForms,
 * chosen at initialization. Every Initialize overload stores its settings and ends in
 * InitializeInternal, which configures and starts CEF, creates the shared request handler and
 * builds the first browser. Each later request returns the browser built in advance and at once
 * builds its replacement, so one browser is always waiting. Initialize therefore has to run before
 * GetBrowserHost or GetEventListenerHost, and Shutdown ends CEF for every browser.
 */
namespace Ixvatro.WebComponentHost.Server
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using CefSharp;
    using Microsoft.Owin.Testing;
    using Wrappers;
    using Ixvatro.WebComponentHost.Wrappers.Server;
    using Server.FileSystems;
    using Server.FileSystems.EmbeddedResources;

    public class BrowserHostFactory
    {
        /// <summary>
        /// Guards the lazy creation of the single instance in Instance.
        /// </summary>
        private static readonly object SyncLock = new object();
        private static BrowserHostFactory _instance;

        /// <summary>
        /// Set once by InitializeInternal; the request handler given to every browser serves its
        /// requests through it.
        /// </summary>
        private TestServer _testServer;

        /// <summary>
        /// Old is the handler last returned and New is the one the next call returns. Both point at
        /// the same object, because SetNewResourceHandlerFactory leaves New unchanged.
        /// </summary>
        private IxvatroResourceHandler _resourceHandlerFactoryOld;
        private IxvatroResourceHandler _resourceHandlerFactoryNew;

        /// <summary>
        /// Old holds the browser last handed out, and New the pre-built browser the next request
        /// will receive; only the pair that matches the mode is ever filled.
        /// </summary>
        private WinformsBrowserHost _winformsBrowserHostOld;
        private WinformsBrowserHost _winformsBrowserHostNew;

        private WpfBrowserHost _wpfBrowserHostOld;
        private WpfBrowserHost _wpfBrowserHostNew;

        /// <summary>
        /// The address each new browser loads first; the default points at host WebComponentHost,
        /// which IxvatroResourceHandler routes to the TestServer.
        /// </summary>
        private string _initialHtmlFile;

        /// <summary>
        /// Set only by the six-argument Initialize; the TestServer overload leaves any earlier
        /// value, or null, in place.
        /// </summary>
        private Assembly _embeddedResourcesAssembly;
        public Assembly EmbeddedResourcesAssembly { get { return _embeddedResourcesAssembly; } }
        private string _embeddedResourcePath;
        public string EmbeddedResourcePath {
            get { return _embeddedResourcePath; }
            set { _embeddedResourcePath = value; }
        }

        /// <summary>
        /// Fixed by Initialize; it decides which browser kind is built and whether GPU switches are
        /// passed to CEF.
        /// </summary>
        private bool _isWpfHost;
        public bool IsWpfHost { get { return _isWpfHost; } }

        /// <summary>
        /// Null after Initialize(string), which passes no enhancer.
        /// </summary>
        public IBrowserHostFileSystemEnhancer BrowserHostFileSystemEnhancer { get; private set; }

        public static BrowserHostFactory Instance
        {
            get
            {
                // The lock makes concurrent first calls agree on one instance.
                lock (SyncLock)
                {
                    if (_instance == null)
                    {
                        _instance = new BrowserHostFactory();
                    }

                    return _instance;
                }
            }
        }

        /// <summary>
        /// Uses embedded resources from this assembly, the default start page, no file-system
        /// enhancer and WinForms mode.
        /// </summary>
        public void Initialize(string browserSubprocessPath)
        {
            var embeddedHtmlResourcesPath = "Ixvatro.WebComponentHost.Resources.BimlOnline";
            var embeddedHtmlResourcesAssembly = Assembly.GetExecutingAssembly();
            var initialHtmlFile = "http://WebComponentHost/BimlOnline.html";

            Initialize(browserSubprocessPath, embeddedHtmlResourcesPath, embeddedHtmlResourcesAssembly, initialHtmlFile, null, false);
        }

        /// <summary>
        /// Uses the same defaults as above, but the caller picks the enhancer and the host mode.
        /// </summary>
        public void Initialize(string browserSubprocessPath, IBrowserHostFileSystemEnhancer browserHostFileSystemEnhancer, bool isWpfHost)
        {
            var embeddedHtmlResourcesPath = "Ixvatro.WebComponentHost.Resources.BimlOnline";
            var embeddedHtmlResourcesAssembly = Assembly.GetExecutingAssembly();
            var initialHtmlFile = "http://WebComponentHost/BimlOnline.html";

            Initialize(browserSubprocessPath, embeddedHtmlResourcesPath, embeddedHtmlResourcesAssembly, initialHtmlFile, browserHostFileSystemEnhancer, isWpfHost);
        }

        /// <summary>
        /// The settings are stored before InitializeInternal because building the first browser
        /// reads the start address and the mode; a new TestServer is then built from
        /// OwinWebServerConfig.
        /// </summary>
        public void Initialize(string browserSubprocessPath, string embeddedResourcesPath, Assembly embeddedResourcesAssembly, string initialHtmlFile, IBrowserHostFileSystemEnhancer browserHostFileSystemEnhancer, bool isWpfHost)
        {
            this.BrowserHostFileSystemEnhancer = browserHostFileSystemEnhancer;

            this._isWpfHost = isWpfHost;
            this._embeddedResourcesAssembly = embeddedResourcesAssembly;
            this._embeddedResourcePath = embeddedResourcesPath;
            this._initialHtmlFile = initialHtmlFile;

            this.InitializeInternal(
                browserSubprocessPath,
                TestServer.Create<OwinWebServerConfig>());
        }

        /// Advanced initialize signature that allows for test harness configuration including custom TestServers
        public void Initialize(string browserSubprocessPath, string initialHtmlFile, IBrowserHostFileSystemEnhancer browserHostFileSystemEnhancer, bool isWpfHost, TestServer testServer)
        {
            // The embedded resource assembly and path are not touched here, so they keep whatever
            // an earlier call set, or null.
            this.BrowserHostFileSystemEnhancer = browserHostFileSystemEnhancer;

            this._isWpfHost = isWpfHost;
            this._initialHtmlFile = initialHtmlFile;

            this.InitializeInternal(
                browserSubprocessPath,
                testServer);
        }

        /// <summary>
        /// The order matters here. CEF must be initialized before any browser exists, and the
        /// request handler must exist before the first browser, because the SetNew methods take it
        /// from GetIxvatroResourceHandler.
        /// </summary>
        private void InitializeInternal(string browserSubprocessPath, TestServer testServer)
        {
            var settings = new CefSharp.WinForms.CefSettings();

            // Both are global CefSharp settings, so they are applied before Cef.Initialize.
            CefSharpSettings.WcfTimeout = TimeSpan.Zero;
            CefSharpSettings.ShutdownOnExit = true;

            // GetEntryAssembly is null when the process was started from unmanaged code, and the
            // executing assembly then names the cache folder. For example, an entry assembly named
            // App gives LocalApplicationData/Ixvatro/App/cache.
            var assembly = Assembly.GetEntryAssembly();
            if (assembly == null)
            {
                assembly = Assembly.GetExecutingAssembly();
            }

            if (assembly != null)
            {
                settings.CachePath = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "Ixvatro",
                    assembly.GetName().Name,
                    "cache");
            }

            settings.LogSeverity = LogSeverity.Disable;
            settings.BrowserSubprocessPath = browserSubprocessPath;

            // Only WPF mode passes these Chromium switches, which turn off the GPU and its v-sync.
            if (_isWpfHost)
            {
                settings.CefCommandLineArgs.Add("disable-gpu-vsync", "1"); //Disable V-Sync
                settings.CefCommandLineArgs.Add("disable-gpu", "1");
            }


            settings.CefCommandLineArgs.Add("disable-web-security", "1");

            // Starts CEF with these settings, which cannot change afterwards for the process.
            Cef.Initialize(settings);

            _testServer = testServer;

            // One handler is shared by every browser and sends matching requests to this
            // TestServer.
            _resourceHandlerFactoryNew = new IxvatroResourceHandler(_testServer);

            // Pre-builds the first browser of the chosen kind, so the first GetBrowserHost finds
            // one ready.
            if (_isWpfHost)
            {
                this.SetNewWpfWebBrowser();
            }
            else
            {
                this.SetNewWinformsWebBrowser();
            }
        }

        /// <summary>
        /// Shuts CEF down for the whole process, after which browsers already handed out stop
        /// working.
        /// </summary>
        public void Shutdown()
        {
            Cef.Shutdown();
        }

        public TestServer GetTestServer()
        {
            return this._testServer;
        }

        /// <summary>
        /// The try/finally fixes the current handler as the return value and then runs
        /// SetNewResourceHandlerFactory before the caller receives it. Since that method is empty,
        /// every browser gets the same handler.
        /// </summary>
        public IxvatroResourceHandler GetIxvatroResourceHandler()
        {
            this._resourceHandlerFactoryOld = this._resourceHandlerFactoryNew;

            try
            {
                return this._resourceHandlerFactoryOld;
            }
            finally
            {
                this.SetNewResourceHandlerFactory();
            }
        }

        private void SetNewResourceHandlerFactory()
        {

        }

        /// <summary>
        /// Each call takes the waiting browser and builds a new one, so two calls return two
        /// distinct browsers.
        /// </summary>
        public IBrowserHost GetBrowserHost()
        {
            if (_isWpfHost)
            {
                return this.GetWpfWebBrowser();
            }
            else
            {
                return this.GetWinformsWebBrowser();
            }
        }

        public EventListenerHost GetEventListenerHost()
        {
            // Every call wraps a newly taken browser, so listeners never share one.
            return new EventListenerHost(this.GetBrowserHost());
        }

        private WinformsBrowserHost GetWinformsWebBrowser()
        {
            // This cannot be reached through GetBrowserHost, which checks the mode first.
            if (_isWpfHost)
            {
                throw new InvalidOperationException("It is illegal to request a Winforms web browser when you are running in WPF mode.");
            }

            // The finally block builds the replacement after the return value is fixed, so the
            // caller gets the browser built earlier.
            this._winformsBrowserHostOld = this._winformsBrowserHostNew;

            try
            {
                return this._winformsBrowserHostOld;
            }
            finally
            {
                this.SetNewWinformsWebBrowser();
            }
        }

        private void SetNewWinformsWebBrowser()
        {
            // Created with the start address, filling its parent, with the shortcut, popup and
            // request handlers attached.
            var browser = new CefSharp.WinForms.ChromiumWebBrowser(_initialHtmlFile, null)
            {
                Dock = DockStyle.Fill,
                KeyboardHandler = new KeyboardHandler(),
                LifeSpanHandler = new OpenDefaultBrowserForBlankTargetLifeSpanHandler(),
                RequestHandler = this.GetIxvatroResourceHandler()
            };
            // Legacy binding exposes objects registered with the browser to page script without a
            // bind call from JavaScript.
            browser.JavascriptObjectRepository.Settings.LegacyBindingEnabled = true;

            browser.Show();
            this._winformsBrowserHostNew = new WinformsBrowserHost(browser);
        }

        private WpfBrowserHost GetWpfWebBrowser()
        {
            if (!_isWpfHost)
            {
                throw new InvalidOperationException("It is illegal to request a WPF web browser when you are running in Winforms mode.");
            }

            this._wpfBrowserHostOld = this._wpfBrowserHostNew;

            try
            {
                return this._wpfBrowserHostOld;
            }
            finally
            {
                this.SetNewWpfWebBrowser();
            }
        }

        private void SetNewWpfWebBrowser()
        {
            // The WPF browser gets no keyboard handler, so the Ctrl shortcuts work only in
            // WinForms mode.
            CefSharp.Wpf.ChromiumWebBrowser browser = new CefSharp.Wpf.ChromiumWebBrowser
            {
                Address = _initialHtmlFile,
                RequestHandler = this.GetIxvatroResourceHandler(),
                LifeSpanHandler = new OpenDefaultBrowserForBlankTargetLifeSpanHandler(),
                BrowserSettings = new BrowserSettings(false)
            };
            browser.JavascriptObjectRepository.Settings.LegacyBindingEnabled = true;

            this._wpfBrowserHostNew = new WpfBrowserHost(browser);
        }
    }
}
