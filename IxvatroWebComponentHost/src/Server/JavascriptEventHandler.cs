/*
 * Bridges named page events to .NET delegates. The base constructor registers each object as a
 * bound object, and the object then builds a script that subscribes to eventName on objectName and
 * forwards the arguments to its onEventFired. The base installs that script after every completed
 * page load. The variants differ only in what they forward: nothing, one string, one typed value,
 * or two values wrapped in a Tuple.
 */
namespace Ixvatro.WebComponentHost.Server
{
    using System;
    using System.Globalization;
    using Wrappers;

    public class JavascriptEventHandler : JavascriptPostInitializationCode
    {
        readonly EventHandler _eventHandler;

        public JavascriptEventHandler(IBrowserHost webBrowser, string objectName, string eventName, EventHandler eventHandler)
            : base(webBrowser)
        {
            _eventHandler = eventHandler;
            // Doubled braces are literal braces. With objectName GlobalEnvironment.eventHandler,
            // event HostEvent and bound name __boundX, the script is
            // GlobalEnvironment.eventHandler.on('HostEvent', function () {
            // __boundX.onEventFired(); }); onEventFired is the camel-case name CefSharp binding
            // gives to OnEventFired.
            Javascript = string.Format(CultureInfo.InvariantCulture, "{1}.on('{2}', function () {{ {0}.onEventFired(); }});", JavascriptBoundObjectName, objectName, eventName);
        }

        public void OnEventFired()
        {
            // A null delegate makes the event a no-op; the browser host is passed as the sender.
            if (_eventHandler != null)
            {
                _eventHandler(WebBrowser, new EventArgs());
            }
        }
    }

    ///<Summary>
    ///Javascript Event Handler with a String parameter
    ///</Summary>
    public class JavascriptStringEventHandler : JavascriptPostInitializationCode
    {
        readonly EventHandler<string> _eventHandler;

        public JavascriptStringEventHandler(IBrowserHost webBrowser, string objectName, string eventName, EventHandler<string> eventHandler)
            : base(webBrowser)
        {
            _eventHandler = eventHandler;
            // Follows the same pattern, forwarding the event's one argument as a string.
            Javascript = string.Format(CultureInfo.InvariantCulture, "{1}.on('{2}', function (data) {{ {0}.onEventFired(data); }});", JavascriptBoundObjectName, objectName, eventName);
        }

        public void OnEventFired(string data)
        {
            if (_eventHandler != null)
            {
                _eventHandler(WebBrowser, data);
            }
        }
    }

    public class JavascriptEventHandler<T1> : JavascriptPostInitializationCode
    {
        readonly EventHandler<T1> _eventHandler;

        public JavascriptEventHandler(IBrowserHost webBrowser, string objectName, string eventName, EventHandler<T1> eventHandler)
            : base(webBrowser)
        {
            _eventHandler = eventHandler;
            // Follows the same pattern, with the single argument typed as T1.
            Javascript = string.Format(CultureInfo.InvariantCulture, "{1}.on('{2}', function (data) {{ {0}.onEventFired(data); }});", JavascriptBoundObjectName, objectName, eventName);
        }

        public void OnEventFired(T1 data)
        {
            if (_eventHandler != null)
            {
                _eventHandler(WebBrowser, data);
            }
        }
    }

    public class JavascriptEventHandler<T1, T2> : JavascriptPostInitializationCode
    {
        /// <summary>
        /// EventHandler takes a single argument, so the two values travel together as one Tuple.
        /// </summary>
        readonly EventHandler<Tuple<T1, T2>> _eventHandler;

        public JavascriptEventHandler(IBrowserHost webBrowser, string objectName, string eventName, EventHandler<Tuple<T1, T2>> eventHandler)
            : base(webBrowser)
        {
            _eventHandler = eventHandler;
            Javascript = string.Format(
                CultureInfo.InvariantCulture,
                "{1}.on('{2}', function (data1, data2) {{ {0}.onEventFired(data1, data2); }});",
                JavascriptBoundObjectName,
                objectName,
                eventName);
        }

        public void OnEventFired(T1 data1, T2 data2)
        {
            if (_eventHandler != null)
            {
                _eventHandler(WebBrowser, new Tuple<T1, T2>(data1, data2));
            }
        }
    }
}
