using System;

namespace Ixvatro.WebComponentHost.Server.Wrappers
{
    /// <summary>
    /// A browser control of either UI framework, as the rest of the library uses it.
    /// </summary>
    public interface IBrowserHost
    {
        event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;

        void RegisterJsObject(string name, object objectToBind, bool camelCaseJavascriptNames);

        void ExecuteScriptAsync(string script);
    }
}
