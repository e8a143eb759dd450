using System.IO;

namespace Ixvatro.WebComponentHost.Server.FileSystems
{
    /// <summary>
    /// Lets the host program serve files of its own to the browser, ahead of the embedded resources.
    /// </summary>
    public interface IBrowserHostFileSystemEnhancer
    {
        /// <summary>The file at the request path (such as "/app/main.js"), or null when the host has none.</summary>
        Stream OpenFile(string path);
    }
}
