/*
 * Carries only whether the browser is loading. The two host wrappers raise it from CefSharp's own
 * event.
 */
using System;

namespace Ixvatro.WebComponentHost.Server.Wrappers
{
    public class LoadingStateChangedEventArgs : EventArgs
    {
        public LoadingStateChangedEventArgs(bool isLoading)
        {
            IsLoading = isLoading;
        }

        public bool IsLoading { get; private set; }
    }
}
