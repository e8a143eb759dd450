// Example: a program that hosts the web component browser in a window. It shows the start page,
// plays the page's part in one event round trip, and asks the in-process server for two more pages.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using Ixvatro.WebComponentHost.Server;
using Ixvatro.WebComponentHost.Server.Wrappers;
using Ixvatro.WebComponentHost.Wrappers.Server;

namespace WebComponentHostExample
{
    /// <summary>The host's side of the events: the page's "greet" event calls Greet.</summary>
    public class Greeter
    {
        /// <summary>
        /// Returns "Hello, " followed by the name, so the page's argument "World" gives "Hello,
        /// World".
        /// </summary>
        public string Greet(string name)
        {
            return "Hello, " + name;
        }
    }

    public static class Program
    {
        /// <summary>
        /// The start page address. RunAsync later requests it twice more, each time naming the page
        /// itself as Referer.
        /// </summary>
        const string StartPage = "http://WebComponentHost/BimlOnline.html";

        [STAThread]
        public static int Main()
        {
            // The order matters here. The factory gets the subprocess path before it hands out a
            // host, and the listener gets its initialisation data and handler before the form is
            // shown.
            var factory = BrowserHostFactory.Instance;
            factory.Initialize("CefSharp.BrowserSubprocess.exe");
            var host = (WinformsBrowserHost)factory.GetBrowserHost();
            var listener = new EventListenerHost(host);
            var handler = new HostEventHandler<Greeter>(new Greeter(), listener);
            listener.SetInitializationData(new BrowserInitializationData { Name = "example", Component = "greeter", InitializationScript = "document.title = 'Greeter';" });
            // Completed by the first LoadingStateChanged that reports loading has finished.
            // TrySetResult keeps later loads from throwing.
            var loaded = new TaskCompletionSource<bool>();
            host.LoadingStateChanged += (sender, e) => { if (!e.IsLoading) loaded.TrySetResult(true); };

            // Stays 1 unless RunAsync finishes and has seen the answer, so both an exception and a
            // missing answer exit with 1.
            var exitCode = 1;
            var form = new Form { Text = "Web component host example", Width = 800, Height = 600 };
            form.Controls.Add(host.BrowserControl);
            // Runs once the window appears. It waits for the start page, runs the checks and logs
            // any exception, then always closes the form, which ends Application.Run.
            form.Shown += async (sender, e) =>
            {
                try
                {
                    await loaded.Task;
                    exitCode = await RunAsync(host.BrowserControl);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
                form.Close();
            };
            Application.Run(form);
            factory.Shutdown();
            return exitCode;
        }

        static async Task<int> RunAsync(ChromiumWebBrowser browser)
        {
            var source = await browser.GetSourceAsync();
            Console.WriteLine("Start page {0}: {1} characters, title '{2}'", browser.Address, source.Length, Regex.Match(source, "<title>(.*)</title>").Groups[1].Value);
            Console.WriteLine("Scripts sent to the page after loading:");
            foreach (var script in browser.ExecutedScripts)
                Console.WriteLine("  " + script);

            // The page's part: its host initialisation listens to 'HostEvent' through the object the host bound.
            var bound = Regex.Match(browser.ExecutedScripts.First(s => s.Contains("'HostEvent'")), "__bound[0-9a-f]{32}").Value;
            // The event name, a bar, then a JSON object whose keys number the arguments.
            var eventData = "greet|{\"0\":\"greeted\",\"1\":\"World\"}";
            Console.WriteLine("Page fires HostEvent: " + eventData);
            browser.JavascriptObjectRepository.Invoke(bound, "onEventFired", eventData);
            string answer = null;
            // Polls every 50 ms for at most 100 tries, about five seconds, until a script
            // containing callHubMethod has been sent back.
            for (var i = 0; i < 100 && answer == null; i++)
            {
                await Task.Delay(50);
                answer = browser.ExecutedScripts.FirstOrDefault(s => s.Contains("callHubMethod"));
            }
            Console.WriteLine("Answer sent to the page: " + answer);

            var request = new Request { Url = StartPage };
            request.Headers["Referer"] = StartPage;
            // The same request object, with its Referer header, is loaded twice, and each pass
            // logs the status and the length of the page then loaded.
            for (var i = 1; i <= 2; i++)
            {
                var response = await browser.LoadRequestAsync(request);
                Console.WriteLine("Request {0} for {1} with Referer: {2}, {3} characters", i, StartPage, response.HttpStatusCode, (await browser.GetSourceAsync()).Length);
            }
            var missing = await browser.LoadRequestAsync(new Request { Url = "http://WebComponentHost/missing.html" });
            Console.WriteLine("Request for http://WebComponentHost/missing.html: " + missing.HttpStatusCode);
            // Exit code 0 only when the host answered the event.
            return answer == null ? 1 : 0;
        }
    }
}
