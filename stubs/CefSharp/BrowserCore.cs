// Stand-in for the Chromium renderer behind CefSharp's browser controls, and for its JavaScript
// object binding: a page is loaded by asking the request handler for the resource (off the UI
// thread, as CEF does), scripts are recorded rather than run, and bound objects are called by name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace CefSharp
{
    /// <summary>
    /// CefSharp's event args also carry the browser and its CanGoBack and CanGoForward state; this
    /// stub carries only IsLoading.
    /// </summary>
    public class LoadingStateChangedEventArgs : EventArgs
    {
        public LoadingStateChangedEventArgs(bool isLoading) { IsLoading = isLoading; }
        public bool IsLoading { get; }
    }

    public class LoadUrlAsyncResponse
    {
        public LoadUrlAsyncResponse(int httpStatusCode) { HttpStatusCode = httpStatusCode; }
        /// <summary>0 when no handler served the request (this stand-in has no network).</summary>
        public int HttpStatusCode { get; }
    }

    public class JavascriptBindingSettings
    {
        public bool LegacyBindingEnabled { get; set; }
    }

    public class BindingOptions
    {
        public bool CamelCaseJavascriptNames { get; set; } = true;
    }

    public class JavascriptObjectRepository
    {
        private readonly Dictionary<string, Tuple<object, BindingOptions>> _objects = new Dictionary<string, Tuple<object, BindingOptions>>();

        public JavascriptBindingSettings Settings { get; } = new JavascriptBindingSettings();

        public void Register(string name, object objectToBind, BindingOptions options = null)
        {
            lock (_objects)
            {
                if (_objects.ContainsKey(name))
                    throw new ArgumentException("Object already bound with name " + name, nameof(name));
                _objects.Add(name, Tuple.Create(objectToBind, options ?? new BindingOptions()));
            }
        }

        /// <summary>What the page does when its script calls <c>objectName.methodName(args)</c>.</summary>
        public object Invoke(string objectName, string methodName, params object[] args)
        {
            Tuple<object, BindingOptions> bound;
            lock (_objects)
            {
                if (!Settings.LegacyBindingEnabled || !_objects.TryGetValue(objectName, out bound))
                    throw new InvalidOperationException(objectName + " is not defined in the page.");
            }
            var method = bound.Item1.GetType().GetMethods().FirstOrDefault(m =>
                JavascriptName(m.Name, bound.Item2) == methodName && m.GetParameters().Length == args.Length);
            if (method == null)
                throw new MissingMethodException(objectName, methodName);
            return method.Invoke(bound.Item1, args);
        }

        private static string JavascriptName(string name, BindingOptions options)
        {
            return options.CamelCaseJavascriptNames ? char.ToLowerInvariant(name[0]) + name.Substring(1) : name;
        }
    }
}

namespace CefSharp.Internals
{
    /// <summary>What the WinForms and WPF controls share.</summary>
    internal sealed class BrowserCore
    {
        private readonly IWebBrowser _owner;
        private readonly List<string> _scripts = new List<string>();
        private string _source = string.Empty;

        public BrowserCore(IWebBrowser owner) { _owner = owner; }

        public string Address { get; set; }
        public IRequestHandler RequestHandler { get; set; }
        public JavascriptObjectRepository JavascriptObjectRepository { get; } = new JavascriptObjectRepository();
        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;

        public string Source => _source;

        public IList<string> ExecutedScripts
        {
            get { lock (_scripts) return _scripts.ToList(); }
        }

        /// <summary>
        /// This stub accepts a script at any time, whereas CefSharp throws when the main frame
        /// cannot yet run JavaScript.
        /// </summary>
        public void ExecuteScriptAsync(string script)
        {
            lock (_scripts)
                _scripts.Add(script);
        }

        public Task<LoadUrlAsyncResponse> LoadRequestAsync(IRequest request)
        {
            return Task.Run(() => LoadAsync(request));
        }

        private async Task<LoadUrlAsyncResponse> LoadAsync(IRequest request)
        {
            Address = request.Url;
            LoadingStateChanged?.Invoke(_owner, new LoadingStateChangedEventArgs(true));
            var status = 0;
            var source = string.Empty;
            var disableDefaultHandling = false;
            // CefSharp passes the live browser, frame and request initiator; this stub passes null
            // for them and always marks the request as a navigation, never a download.
            var resourceRequestHandler = RequestHandler?.GetResourceRequestHandler(_owner, null, null, request, true, false, null, ref disableDefaultHandling);
            var resourceHandler = resourceRequestHandler?.GetResourceHandler(_owner, null, null, request);
            if (resourceHandler != null)
            {
                var callback = new Callback();
                var result = resourceHandler.ProcessRequestAsync(request, callback);
                if (result == CefReturnValue.ContinueAsync)
                    result = await callback.Task;
                if (result == CefReturnValue.Continue)
                {
                    status = resourceHandler.StatusCode;
                    if (resourceHandler.Stream != null)
                    {
                        using (var reader = new StreamReader(resourceHandler.Stream))
                            source = await reader.ReadToEndAsync();
                    }
                }
            }
            _source = source;
            LoadingStateChanged?.Invoke(_owner, new LoadingStateChangedEventArgs(false));
            return new LoadUrlAsyncResponse(status);
        }

        private sealed class Callback : ICallback
        {
            private readonly TaskCompletionSource<CefReturnValue> _done = new TaskCompletionSource<CefReturnValue>();

            public Task<CefReturnValue> Task => _done.Task;

            public void Continue() { _done.TrySetResult(CefReturnValue.Continue); }

            public void Dispose() { _done.TrySetResult(CefReturnValue.Cancel); }
        }
    }
}
