using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Ixvatro.WebComponentHost.Server.FileSystems.EmbeddedResources
{
    /// <summary>
    /// The resources embedded in an assembly under a resource path, opened by request path:
    /// "/scripts/app.js" is the resource "{resourcePath}.scripts.app.js" (names compared ignoring case).
    /// </summary>
    public class EmbeddedResourceFileSystem
    {
        private readonly Assembly _assembly;
        private readonly string _resourcePath;

        public EmbeddedResourceFileSystem(Assembly assembly, string resourcePath)
        {
            _assembly = assembly ?? throw new ArgumentNullException(nameof(assembly));
            _resourcePath = resourcePath;
        }

        public Stream OpenFile(string path)
        {
            var name = _resourcePath + "." + path.Trim('/').Replace('/', '.');
            var resourceName = _assembly.GetManifestResourceNames()
                .FirstOrDefault(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            return resourceName == null ? null : _assembly.GetManifestResourceStream(resourceName);
        }
    }
}
