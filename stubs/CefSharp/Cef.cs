// Stand-in for CefSharp's global start-up and settings (Cef, CefSharpSettings, CefSettings): there is
// no Chromium process to start, so they hold the settings and the initialised state.
using System;
using System.Collections.Generic;

namespace CefSharp
{
    public enum LogSeverity
    {
        Default,
        Disable,
    }

    public static class CefSharpSettings
    {
        public static TimeSpan WcfTimeout { get; set; }
        public static bool ShutdownOnExit { get; set; }
    }

    public static class Cef
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>False when already initialised, as CEF can be initialised once per process.</summary>
        public static bool Initialize(WinForms.CefSettings settings)
        {
            if (IsInitialized)
                return false;
            IsInitialized = true;
            if (CefSharpSettings.ShutdownOnExit)
                AppDomain.CurrentDomain.ProcessExit += (sender, e) => Shutdown();
            return true;
        }

        public static void Shutdown()
        {
            IsInitialized = false;
        }
    }
}

namespace CefSharp.WinForms
{
    public class CefSettings
    {
        public string CachePath { get; set; }
        public LogSeverity LogSeverity { get; set; }
        public string BrowserSubprocessPath { get; set; }
        public IDictionary<string, string> CefCommandLineArgs { get; } = new Dictionary<string, string>();
    }
}
