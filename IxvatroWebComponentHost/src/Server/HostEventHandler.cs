/*
 * Turns page events arriving through an EventListenerHost into calls on a .NET object. Each event
 * is queued, a single BackgroundWorker drains the queue in arrival order, and MethodDelegator
 * invokes the public method whose name is the event name with its first letter capitalized,
 * mapping JSON values onto its parameters. A non-null return value is serialized and sent back to
 * page script through callHubMethod. The queue lock and IsProcessing together keep at most one
 * worker run going at a time.
 */
using System.Linq;
using System.ComponentModel;
using System.Collections.Concurrent;

namespace Ixvatro.WebComponentHost.Server
{
    using Ixvatro.WebComponentHost.Wrappers.Server;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Reflection;
    ///<summary>
    ///When dealing with a chatty interface (where multiple events are fired rapidly 
    ///and need to be processed in order) then the cef events might get jammed up 
    ///in the message queue and processed somewhat out of order.  This class is a
    ///queue which allows the events to get serialized and handled in the order 
    ///received
    ///</summary>
    public class HostEventHandler<T>
    {
        EventListenerHost _browser;
        T _instance;
        ConcurrentQueue<BrowserEventArgs> BrowserEventQueue = new ConcurrentQueue<BrowserEventArgs>();
        BackgroundWorker bw = new BackgroundWorker();
        
        /// <summary>
        /// True from a worker start until the completion handler finds the queue empty; it is
        /// tested and cleared under the queue lock.
        /// </summary>
        bool IsProcessing;

        /// <summary>
        /// Subscribes first and then wires the worker, whose setup starts one run on an empty
        /// queue.
        /// </summary>
        public HostEventHandler(T instance, EventListenerHost browser)
        {
            this._browser = browser;
            this._instance = instance;
            browser.BrowserEventFired += this.BrowserEventReceived;
            this.BackgroundWorkerSetup();
        }

        private void BrowserEventReceived(object sender, BrowserEventArgs eventArgs)
        {
            // The enqueue and the IsProcessing check share a lock with the completion handler. An
            // event added just as a run ends is therefore either seen by that handler or starts a
            // new run itself.
            lock (this.BrowserEventQueue)
            {
                this.BrowserEventQueue.Enqueue(eventArgs);
                if (!IsProcessing)
                {
                    this.StartBackgroundWorker();
                }
            }
        }

        private void StartBackgroundWorker()
        {
            this.IsProcessing = true;
            // RunWorkerAsync throws if the worker is still busy, and IsProcessing is what prevents
            // a second start.
            this.bw.RunWorkerAsync();
        }

        /// <summary>
        /// Adds a new pair of handlers on every call; the constructor calls it once.
        /// </summary>
        public void BackgroundWorkerSetup()
        {
            bw.DoWork += new DoWorkEventHandler(
                delegate (object o, DoWorkEventArgs args)
                {
                    // Runs on a pool thread and processes events one at a time, oldest first.
                    while (this.BrowserEventQueue.TryDequeue(out var browserEvent))
                    {
                    this.ProcessEvent(browserEvent);
                    }
                });

            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                delegate (object o, RunWorkerCompletedEventArgs args)
                {
                lock (this.BrowserEventQueue)
                {
                    // an event queued after the loop ended, while this worker was still busy, starts it again
                    this.IsProcessing = false;
                    if (!this.BrowserEventQueue.IsEmpty)
                    {
                        this.StartBackgroundWorker();
                    }
                }
                });

            // The queue is normally empty here, so this first run ends at once and clears
            // IsProcessing.
            this.StartBackgroundWorker();
        }

        /// <summary>
        /// For example, event saveFile with data {"0":"fileSaved","1":"a.txt"} calls
        /// SaveFile("a.txt") on the instance. If that returns true, the page gets
        /// callHubMethod('fileSaved', true).
        /// </summary>
        public void ProcessEvent(BrowserEventArgs eventArgs)
        {
            string name = eventArgs.EventName;
            // An empty event name makes First throw.
            string methodName = char.ToUpper(name.First()) + name.Substring(1);
            JContainer json;

            // Text that is not JSON, or a JSON value that is neither an object nor an array,
            // leaves json null, which only parameterless methods tolerate.
            try
            { json = (JContainer)JsonConvert.DeserializeObject(eventArgs.Data); }
            catch (Exception)
            { json = null; }

            MethodDelegator<T> delegator = new MethodDelegator<T>(this._instance);

            var res = delegator.CallMethod(methodName, eventArgs.Data, json);
            if (res != null)//if null, just return (this is a void method)
            {
                var resultJson = JsonConvert.SerializeObject(res);
                // A method that returns a value needs data with a "0" entry naming the event on
                // the page side.
                var clientEventName = json["0"].ToString();//used as the event name in javascript
                this.CallHubMethodOnClient(clientEventName, resultJson);
            }

        }

        public void CallHubMethodOnClient(string methodName, string data)
        {
            // data is serialized JSON, so it goes into the script as a literal.
            _browser.Browser.ExecuteScriptAsync("GlobalEnvironment.eventHandler.callHubMethod('" + methodName + "'," + data + ");");
        }
    }

    /// <summary>
    /// Invokes one public method of T by name, converting positional JSON values to its parameter
    /// types.
    /// </summary>
    public class MethodDelegator<T>
    {
        readonly T _instance;

        public MethodDelegator(T instance)
        {
            _instance = instance;
        }

        public object CallMethod(string methodName, string data, JContainer json)
        {
            // GetMethod finds a public method by its exact name and throws AmbiguousMatchException
            // when that name is overloaded. An unknown name returns null, which is the same result
            // a void method gives.
            MethodInfo method = typeof(T).GetMethod(methodName);
            if (method != null)
            {//if the name is wrong this will be caught in the js side
                ParameterInfo[] parameters = method.GetParameters();//number of parameters the method takes
                if (parameters.Length > 0)
                {
                    var children = json.Root.Children();//the actual parameters being passed in
                    var childrenList = children.ToList();  //returns serialized objects nested 1 deep
                                                           //(ditto for desieralized json.root.children().. 
                                                           //the nested object are JObjects)
                    int eventNameDistance = 0;
                    // One extra value is taken to be the leading event name and is skipped, so
                    // SaveFile(string) with two values reads key "1". Any other difference in
                    // count throws.
                    if (parameters.Length != childrenList.Count)
                    {//handle event name as first object item
                        if (parameters.Length == childrenList.Count - 1)
                        {
                            eventNameDistance = 1;
                        }
                        else { throw new Exception("Parameter Count mismatch in method ...."); }
                    }
                    object[] parametersArray = new object[parameters.Length];//will hold the potentially mapped params

                    #region "Iterate through parameters and handle string or JSON"
                    for (int i = 0; i < parameters.Length; i++)
                    {
                        ParameterInfo pi = parameters[i];
                        // Only the simple type name is compared, so any type named String is
                        // treated as text.
                        bool isString = pi.ParameterType.Name == typeof(System.String).Name;

                        if (isString)
                        {//original data should always have order and type information
                            // Values are looked up by the keys "0", "1" and so on. For a JSON
                            // array the string key throws, so the value is taken by position
                            // instead.
                            try { parametersArray[i] = json[(i + eventNameDistance).ToString()].ToString(); } 
                            catch (Exception) { parametersArray[i] = childrenList.ElementAt(i + eventNameDistance).ToString(); }
                        }
                        else
                        {
                            // The token's text is deserialized into the parameter type, for
                            // example an object into a class or 5 into an int.
                            try { parametersArray[i] = JsonConvert.DeserializeObject(json[(i + eventNameDistance).ToString()].ToString(), pi.ParameterType); }
                            catch (Exception) { parametersArray[i] = JsonConvert.DeserializeObject(childrenList.ElementAt(i + eventNameDistance).ToString(), pi.ParameterType); }
                        }
                    }
#endregion
                    // Exceptions thrown by the target method arrive wrapped in
                    // TargetInvocationException.
                    return method.Invoke(_instance, parametersArray);
                }
                else
                {
                    return method.Invoke(_instance, null);
                }
            }
            else { return null; }
        }
    }
}
