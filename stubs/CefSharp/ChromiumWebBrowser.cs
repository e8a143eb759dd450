// Stand-in for CefSharp's browser controls (CefSharp.WinForms.ChromiumWebBrowser and
// CefSharp.Wpf.ChromiumWebBrowser) over the plain renderer in BrowserCore.cs. Methods that CefSharp
// has as extensions of IWebBrowser (ExecuteScriptAsync, ShowDevTools, GetSourceAsync) are members here.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using CefSharp.Internals;

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Control, IWebBrowser
    {
        private readonly BrowserCore _core;

        public ChromiumWebBrowser(string address, IRequestContext requestContext = null)
        {
            _core = new BrowserCore(this) { Address = address };
            SetStyle(ControlStyles.Selectable, true);
        }

        public string Address => _core.Address;
        public IRequestHandler RequestHandler { get => _core.RequestHandler; set => _core.RequestHandler = value; }
        public IKeyboardHandler KeyboardHandler { get; set; }
        public ILifeSpanHandler LifeSpanHandler { get; set; }
        public JavascriptObjectRepository JavascriptObjectRepository => _core.JavascriptObjectRepository;

        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged
        {
            add => _core.LoadingStateChanged += value;
            remove => _core.LoadingStateChanged -= value;
        }

        /// <summary>The scripts given to ExecuteScriptAsync, in order (the stand-in runs no JavaScript).</summary>
        public IList<string> ExecutedScripts => _core.ExecutedScripts;

        public void Load(string url)
        {
            _core.LoadRequestAsync(new Request { Url = url });
        }

        /// <summary>Loads a request with headers of its own (in CefSharp: the main frame's LoadRequest).</summary>
        public Task<LoadUrlAsyncResponse> LoadRequestAsync(IRequest request) => _core.LoadRequestAsync(request);

        public Task<string> GetSourceAsync() => Task.FromResult(_core.Source);

        public void ExecuteScriptAsync(string script) => _core.ExecuteScriptAsync(script);

        public void ShowDevTools()
        {
            var form = new Form { Text = "DevTools - " + Address, Width = 800, Height = 600 };
            form.Controls.Add(new TextBox
            {
                Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill,
                Text = _core.Source + Environment.NewLine + string.Join(Environment.NewLine, ExecutedScripts),
            });
            form.Show();
        }

        /// <summary>CEF creates the browser, and loads its address, once the control has a window.</summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            LifeSpanHandler?.OnAfterCreated(this, null);
            Load(Address);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            var modifiers = (e.Control ? CefEventFlags.ControlDown : 0) | (e.Shift ? CefEventFlags.ShiftDown : 0) | (e.Alt ? CefEventFlags.AltDown : 0);
            var isKeyboardShortcut = false;
            if (KeyboardHandler != null)
            {
                e.Handled = KeyboardHandler.OnPreKeyEvent(this, null, KeyType.RawKeyDown, (int)e.KeyCode, e.KeyValue, modifiers, e.Alt, ref isKeyboardShortcut)
                    || KeyboardHandler.OnKeyEvent(this, null, KeyType.RawKeyDown, (int)e.KeyCode, e.KeyValue, modifiers, e.Alt);
            }
            base.OnKeyDown(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                LifeSpanHandler?.OnBeforeClose(this, null);
            base.Dispose(disposing);
        }
    }
}

namespace CefSharp.Wpf
{
    /// <summary>
    /// The WPF control. WPF does not run here, so this is no WPF element: it holds the settings and
    /// bindings, records scripts, and would load once shown in a window, which does not happen here.
    /// </summary>
    public class ChromiumWebBrowser : IWebBrowser
    {
        private readonly BrowserCore _core;

        public ChromiumWebBrowser()
        {
            _core = new BrowserCore(this);
        }

        public string Address { get => _core.Address; set => _core.Address = value; }
        public IRequestHandler RequestHandler { get => _core.RequestHandler; set => _core.RequestHandler = value; }
        public ILifeSpanHandler LifeSpanHandler { get; set; }
        public IBrowserSettings BrowserSettings { get; set; }
        public JavascriptObjectRepository JavascriptObjectRepository => _core.JavascriptObjectRepository;

        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged
        {
            add => _core.LoadingStateChanged += value;
            remove => _core.LoadingStateChanged -= value;
        }

        public void ExecuteScriptAsync(string script) => _core.ExecuteScriptAsync(script);
    }
}
