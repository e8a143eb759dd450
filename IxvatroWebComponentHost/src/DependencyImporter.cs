/*
 * Declares an empty static method; its usings name the CefSharp WinForms and OWIN testing
 * namespaces.
 */
using CefSharp.WinForms;

namespace Ixvatro.WebComponentHost
{
    using Microsoft.Owin;
    using Microsoft.Owin.Testing;

    public class DependencyImporter
    {
        public static void ReferenceStuff()
        {
        }
    }
}
