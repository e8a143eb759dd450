// Stand-in for CefSharp's handler interfaces and base classes (request, resource, keyboard and life
// span handlers) and the request a browser sends: the members that the library calls or implements.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;

namespace CefSharp
{
    /// <summary>
    /// These interfaces are empty here, whereas CefSharp's declare many members, so code can only
    /// pass them along.
    /// </summary>
    public interface IWebBrowser { }
    public interface IBrowser { }
    public interface IFrame { }
    public interface IRequestContext { }
    public interface IPopupFeatures { }
    public interface IWindowInfo { }
    public interface IBrowserSettings { }

    public class BrowserSettings : IBrowserSettings
    {
        /// <summary>
        /// The autoDispose argument is ignored here; in CefSharp it decides whether the settings
        /// are disposed of once the browser is created.
        /// </summary>
        public BrowserSettings(bool autoDispose) { }
    }

    public enum CefReturnValue
    {
        Cancel,
        Continue,
        ContinueAsync,
    }

    public enum PostDataElementType
    {
        Bytes,
        File,
    }

    public interface IPostDataElement
    {
        PostDataElementType Type { get; }
        byte[] Bytes { get; }
        string File { get; }
    }

    public interface IPostData
    {
        IList<IPostDataElement> Elements { get; }
    }

    /// <summary>One part of a request body: bytes, or a file that the renderer reads when it sends the request.</summary>
    public class PostDataElement : IPostDataElement
    {
        public PostDataElementType Type => File == null ? PostDataElementType.Bytes : PostDataElementType.File;
        public byte[] Bytes { get; set; }
        public string File { get; set; }
    }

    /// <summary>A request body: its parts in order.</summary>
    public class PostData : IPostData
    {
        public IList<IPostDataElement> Elements { get; } = new List<IPostDataElement>();
    }

    public interface IRequest
    {
        string Url { get; }
        string Method { get; }
        NameValueCollection Headers { get; }
        IPostData PostData { get; }
    }

    public class Request : IRequest
    {
        public string Url { get; set; }
        public string Method { get; set; } = "GET";
        public NameValueCollection Headers { get; } = new NameValueCollection();
        public IPostData PostData { get; set; }
    }

    public interface ICallback : IDisposable
    {
        /// <summary>
        /// CefSharp's ICallback also has Cancel and IsDisposed; this stub has only Continue and
        /// Dispose.
        /// </summary>
        void Continue();
    }

    public interface IResourceHandler
    {
        CefReturnValue ProcessRequestAsync(IRequest request, ICallback callback);
        int StatusCode { get; }
        Stream Stream { get; }
    }

    /// <summary>A response: the stream and status that the browser shows once the request is processed.</summary>
    public class ResourceHandler : IResourceHandler
    {
        /// <summary>
        /// autoDisposeStream is ignored: unlike CefSharp's ResourceHandler, this one never disposes
        /// of its stream.
        /// </summary>
        public ResourceHandler(string mimeType, Stream stream, bool autoDisposeStream)
        {
            MimeType = mimeType;
            Stream = stream;
        }

        public int StatusCode { get; set; } = 200;
        public string StatusText { get; set; } = "OK";
        public string MimeType { get; set; }
        public Stream Stream { get; set; }

        public virtual CefReturnValue ProcessRequestAsync(IRequest request, ICallback callback)
        {
            callback.Dispose();
            return CefReturnValue.Continue;
        }
    }

    public interface IResourceRequestHandler
    {
        IResourceHandler GetResourceHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request);
    }

    public interface IRequestHandler
    {
        IResourceRequestHandler GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling);
    }

    public enum KeyType
    {
        RawKeyDown,
    }

    [Flags]
    public enum CefEventFlags
    {
        None = 0,
        ShiftDown = 2,
        ControlDown = 4,
        AltDown = 8,
    }

    public interface IKeyboardHandler
    {
        bool OnPreKeyEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey, ref bool isKeyboardShortcut);
        bool OnKeyEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey);
    }

    public enum WindowOpenDisposition
    {
        Unknown,
    }

    public interface ILifeSpanHandler
    {
        void OnAfterCreated(IWebBrowser chromiumWebBrowser, IBrowser browser);
        void OnBeforeClose(IWebBrowser chromiumWebBrowser, IBrowser browser);
    }
}

namespace CefSharp.Handler
{
    public class RequestHandler : IRequestHandler
    {
        IResourceRequestHandler IRequestHandler.GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling)
        {
            return GetResourceRequestHandler(chromiumWebBrowser, browser, frame, request, isNavigation, isDownload, requestInitiator, ref disableDefaultHandling);
        }

        protected virtual IResourceRequestHandler GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling)
        {
            return null;
        }
    }

    public class ResourceRequestHandler : IResourceRequestHandler
    {
        IResourceHandler IResourceRequestHandler.GetResourceHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request)
        {
            return GetResourceHandler(chromiumWebBrowser, browser, frame, request);
        }

        protected virtual IResourceHandler GetResourceHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request)
        {
            return null;
        }
    }
}
