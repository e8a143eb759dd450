/*
 * Carries a page event's name and data text, as split by EventListenerHost.
 */
using System;

namespace Ixvatro.WebComponentHost.Wrappers.Server
{
    public class BrowserEventArgs : EventArgs
    {
        public string Data { get; set; }
        public string EventName { get; set; }
    }
}
