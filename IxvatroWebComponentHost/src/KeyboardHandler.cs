/*
 * Intercepts key presses before the browser handles them, so that Ctrl+F5 reloads the current
 * address and Ctrl+F12 opens the developer tools, while every key still reaches the page.
 */
using CefSharp;
using CefSharp.WinForms;
using System.Windows.Forms;

namespace Ixvatro.WebComponentHost
{
    public class KeyboardHandler : IKeyboardHandler
    {
        public bool OnPreKeyEvent(IWebBrowser browserControl, IBrowser browser, CefSharp.KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey, ref bool isKeyboardShortcut)
        {
            isKeyboardShortcut = false;

            // Only a WinForms ChromiumWebBrowser can be reloaded or show developer tools here, so
            // any other control gets default handling.
            if (!(browserControl is ChromiumWebBrowser chromiumWebBrowser))
            {
                return false;
            }

            // This is an exact comparison, so Ctrl alone matches, and any extra modifier flag such
            // as Shift makes the shortcut fail.
            if (modifiers == CefEventFlags.ControlDown)
            {
                if (windowsKeyCode == (int)Keys.F5)
                {
                    // reload page
                    chromiumWebBrowser.Load(chromiumWebBrowser.Address);
                }
                if (windowsKeyCode == (int)Keys.F12) 
                {
                    chromiumWebBrowser.ShowDevTools();
                }
            }

            // Returning false, even after a shortcut has run, lets the browser go on processing
            // the key.
            return false;
        }

        public bool OnKeyEvent(IWebBrowser browserControl, IBrowser browser, CefSharp.KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey)
        {
            return false;
        }
    }
}
