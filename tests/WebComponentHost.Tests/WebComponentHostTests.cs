// Windows Forms needs a display under Mono: run with `xvfb-run -a dotnet test`.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using Ixvatro.WebComponentHost;
using Ixvatro.WebComponentHost.Server;
using Ixvatro.WebComponentHost.Server.Wrappers;
using Ixvatro.WebComponentHost.Wrappers.Server;
using Microsoft.Owin.Testing;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Newtonsoft.Json.Linq;
using Owin;

namespace WebComponentHost.Tests
{
    /// <summary>
    /// The object whose methods page events reach by name; the "greet" event ends in Greet.
    /// </summary>
    public class Greeter
    {
        public string Greet(string name) => "Hello, " + name;
    }

    [TestClass]
    public class WebComponentHostTests
    {
        /// <summary>
        /// The WebComponentHost host is answered in-process by the OWIN server. PageMarker is text
        /// that the served start page contains.
        /// </summary>
        const string StartPage = "http://WebComponentHost/BimlOnline.html";
        const string PageMarker = "var GlobalEnvironment";

        /// <summary>
        /// The browser runtime is set up once for the whole class with the path to its subprocess,
        /// and is shut down after the last test.
        /// </summary>
        [ClassInitialize]
        public static void Initialize(TestContext context) => BrowserHostFactory.Instance.Initialize("CefSharp.BrowserSubprocess.exe");

        [ClassCleanup]
        public static void Cleanup() => BrowserHostFactory.Instance.Shutdown();

        // The page loads once the control has a window; the stand-in raises the loading state off this thread.
        static void ShowAndWait(WinformsBrowserHost host)
        {
            // The handler is attached before CreateControl, so a load that finishes during
            // creation still sets the event. The wait gives up after 5 seconds.
            var loaded = new ManualResetEventSlim();
            host.LoadingStateChanged += (sender, e) => { if (!e.IsLoading) loaded.Set(); };
            host.BrowserControl.CreateControl();
            Assert.IsTrue(loaded.Wait(5000), "page not loaded");
        }

        /// <summary>
        /// A control from a new host whose window is never created; the tests that use it load
        /// requests directly.
        /// </summary>
        static ChromiumWebBrowser NewBrowser() => ((WinformsBrowserHost)BrowserHostFactory.Instance.GetBrowserHost()).BrowserControl;

        [TestMethod]
        public void StartPageIsServedThroughTheOwinServer()
        {
            var host = (WinformsBrowserHost)BrowserHostFactory.Instance.GetBrowserHost();
            ShowAndWait(host);
            Assert.AreEqual(StartPage, host.BrowserControl.Address);
            StringAssert.Contains(host.BrowserControl.GetSourceAsync().Result, PageMarker);
        }

        [TestMethod]
        public void JavascriptEventReachesHostEventHandlerAndTheAnswerGoesBackAsAScript()
        {
            var host = (WinformsBrowserHost)BrowserHostFactory.Instance.GetBrowserHost();
            // Made off this thread: without a message loop here, the event queue's worker would never be told it finished.
            var listener = Task.Run(() =>
            {
                // The handler wraps a Greeter and registers with the listener. The initialisation
                // data gives the listener its name and component before the page loads.
                var l = new EventListenerHost(host);
                new HostEventHandler<Greeter>(new Greeter(), l);
                l.SetInitializationData(new BrowserInitializationData { Name = "test", Component = "greeter", InitializationScript = "" });
                return l;
            }).Result;
            ShowAndWait(host);
            var browser = host.BrowserControl;
            // After loading, the last script run must be the page's host initialisation call.
            Assert.AreEqual("GlobalEnvironment.onHostInitialization();", browser.ExecutedScripts.Last());

            // The page's part: its host initialisation made 'HostEvent' call the object the host bound.
            var bound = Regex.Match(browser.ExecutedScripts.Single(s => s.Contains("on('HostEvent'")), "__bound[0-9a-f]{32}").Value;
            // The message is the event name, a bar, then JSON arguments keyed by position. The
            // expected answer names 'greeted', the value under "0", and carries Greet's result for
            // "World".
            Task.Run(() => browser.JavascriptObjectRepository.Invoke(bound, "onEventFired", "greet|{\"0\":\"greeted\",\"1\":\"World\"}")).Wait();

            const string answer = "GlobalEnvironment.eventHandler.callHubMethod('greeted',\"Hello, World\");";
            // The answer is run as a script some time after Invoke returns, so the list is polled
            // for up to 5 seconds.
            Assert.IsTrue(SpinWait.SpinUntil(() => browser.ExecutedScripts.Contains(answer), 5000));
        }

        // Holds what a BackgroundWorker posts back to the thread that started it (its completion) until the test runs it.
        sealed class HeldContext : SynchronizationContext
        {
            /// <summary>
            /// Take blocks until a post arrives, which lets the test choose when a completion runs.
            /// </summary>
            public readonly BlockingCollection<Action> Posts = new BlockingCollection<Action>();
            public override void Post(SendOrPostCallback d, object state) => Posts.Add(() => d(state));
        }

        [TestMethod]
        public void EventArrivingBeforeTheWorkerIsToldItFinishedIsProcessed()
        {
            var host = (WinformsBrowserHost)BrowserHostFactory.Instance.GetBrowserHost();
            // The held context is current only while the handler is built, so the worker started
            // there posts its completion to it. The thread's own context is restored straight
            // away.
            var context = new HeldContext();
            var threadContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            new HostEventHandler<Greeter>(new Greeter(), new EventListenerHost(host));
            SynchronizationContext.SetSynchronizationContext(threadContext);
            ShowAndWait(host);
            var browser = host.BrowserControl;
            var bound = Regex.Match(browser.ExecutedScripts.Single(s => s.Contains("on('HostEvent'")), "__bound[0-9a-f]{32}").Value;

            // Taking the completion shows the queue is already empty. The event is then sent
            // before the completion runs, and it must still reach Greet and come back as a script.
            var completed = context.Posts.Take(); // the worker has emptied the queue; its completion waits for the thread
            Task.Run(() => browser.JavascriptObjectRepository.Invoke(bound, "onEventFired", "greet|{\"0\":\"greeted\",\"1\":\"World\"}")).Wait();
            completed();
            Assert.IsTrue(SpinWait.SpinUntil(() => browser.ExecutedScripts.Any(s => s.Contains("callHubMethod")), 5000));
        }

        // Posts a request to an in-process server that answers with the method, content type and body it was sent.
        static string Post(IPostData postData, string contentType = null)
        {
            // The server echoes method, content type and body, separated by single spaces. A
            // request with no type and no body therefore reads "POST" followed by two spaces.
            var server = TestServer.Create(app => app.Run(c =>
            {
                c.Request.Headers.TryGetValue("Content-Type", out var type);
                var answer = Encoding.UTF8.GetBytes(c.Request.Method + " " + type?.Single() + " " + new StreamReader(c.Request.Body).ReadToEnd());
                return c.Response.Body.WriteAsync(answer, 0, answer.Length);
            }));
            var browser = new ChromiumWebBrowser(StartPage) { RequestHandler = new IxvatroResourceHandler(server) };
            var request = new Request { Url = "http://WebComponentHost/form", Method = "POST", PostData = postData };
            if (contentType != null)
                request.Headers["Content-Type"] = contentType;
            // The echoed text becomes the page, so the page source is what the server received.
            Assert.AreEqual(200, browser.LoadRequestAsync(request).Result.HttpStatusCode);
            return browser.GetSourceAsync().Result;
        }

        [TestMethod]
        public void PostWithoutBodyIsSentAsPost()
        {
            // Both a missing PostData and an empty one must still go out as a POST, with no
            // content type and no body.
            Assert.AreEqual("POST  ", Post(null));
            Assert.AreEqual("POST  ", Post(new PostData()));
        }

        [TestMethod]
        public void MultipartPostSendsEveryPartInOrder()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "file text");
            var head = "--b\r\nContent-Disposition: form-data; name=\"a\"\r\n\r\n1\r\n--b\r\nContent-Disposition: form-data; name=\"f\"; filename=\"f.txt\"\r\n\r\n";
            // Three elements: header bytes, the file's contents read from disk, then the closing
            // boundary. The echo must join them in exactly that order.
            var body = new PostData { Elements = { new PostDataElement { Bytes = Encoding.UTF8.GetBytes(head) }, new PostDataElement { File = file }, new PostDataElement { Bytes = Encoding.UTF8.GetBytes("\r\n--b--\r\n") } } };
            Assert.AreEqual("POST multipart/form-data; boundary=b " + head + "file text\r\n--b--\r\n", Post(body, "multipart/form-data; boundary=b"));
            File.Delete(file);
        }

        [TestMethod]
        public void SecondRequestWithTheSameHeadersIsServed()
        {
            var browser = NewBrowser();
            // The same Request, with the same Referer header, is loaded twice, and the second load
            // must also return the page with status 200.
            var request = new Request { Url = StartPage };
            request.Headers["Referer"] = StartPage;
            for (var i = 0; i < 2; i++)
            {
                Assert.AreEqual(200, browser.LoadRequestAsync(request).Result.HttpStatusCode);
                StringAssert.Contains(browser.GetSourceAsync().Result, PageMarker);
            }
        }

        [TestMethod]
        public void MissingResourceIs404()
        {
            // A path under the served host that has no file behind it must give 404.
            var response = NewBrowser().LoadRequestAsync(new Request { Url = "http://WebComponentHost/missing.html" }).Result;
            Assert.AreEqual(404, response.HttpStatusCode);
        }

        [TestMethod]
        public void OtherHostsAreNotServedByTheOwinServer()
        {
            // Only the WebComponentHost host goes to the in-process server; a request to another
            // host shows status 0 here.
            var response = NewBrowser().LoadRequestAsync(new Request { Url = "http://example.org/BimlOnline.html" }).Result;
            Assert.AreEqual(0, response.HttpStatusCode);
        }

        [TestMethod]
        public void ControlF5ReloadsThePageShown()
        {
            var host = (WinformsBrowserHost)BrowserHostFactory.Instance.GetBrowserHost();
            ShowAndWait(host);
            var reloaded = new ManualResetEventSlim();
            // This handler is attached after the first load has finished, so only the reload can
            // set it.
            host.LoadingStateChanged += (sender, e) => { if (!e.IsLoading) reloaded.Set(); };
            var isShortcut = false;
            // Passes F5 with ControlDown as a raw key-down, as the browser would, straight to the
            // keyboard handler. The reload must keep the same address.
            new KeyboardHandler().OnPreKeyEvent(host.BrowserControl, null, KeyType.RawKeyDown, (int)Keys.F5, 0, CefEventFlags.ControlDown, false, ref isShortcut);
            Assert.IsTrue(reloaded.Wait(5000));
            Assert.AreEqual(StartPage, host.BrowserControl.Address);
            StringAssert.Contains(host.BrowserControl.GetSourceAsync().Result, PageMarker);
        }

        [TestMethod]
        public void HostEventWithTooManyArgumentsIsRefused()
        {
            var json = JObject.Parse("{\"0\":\"greeted\",\"1\":\"World\",\"2\":\"extra\"}");
            // Three positional entries are more than Greet can take, so CallMethod throws an
            // exception whose message starts with "Parameter Count mismatch".
            var ex = Assert.ThrowsException<Exception>(() => new MethodDelegator<Greeter>(new Greeter()).CallMethod("Greet", json.ToString(), json));
            StringAssert.StartsWith(ex.Message, "Parameter Count mismatch");
        }
    }
}
