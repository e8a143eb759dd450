namespace Ixvatro.WebComponentHost.Server
{
    using System.IO;
    using System.Web;
    using Owin;
    using Server.FileSystems.EmbeddedResources;

    /// <summary>
    /// OWIN start-up of the in-process web server: serves the host program's files
    /// (<see cref="BrowserHostFactory.BrowserHostFileSystemEnhancer"/>), then the resources under
    /// <see cref="BrowserHostFactory.EmbeddedResourcePath"/> of <see cref="BrowserHostFactory.EmbeddedResourcesAssembly"/>;
    /// anything else is 404.
    /// </summary>
    public class OwinWebServerConfig
    {
        public void Configuration(IAppBuilder app)
        {
            var factory = BrowserHostFactory.Instance;
            var enhancer = factory.BrowserHostFileSystemEnhancer;
            var resources = new EmbeddedResourceFileSystem(factory.EmbeddedResourcesAssembly, factory.EmbeddedResourcePath);

            app.Run(async context =>
            {
                var path = context.Request.Path.Value ?? "/";
                var file = (enhancer == null ? null : enhancer.OpenFile(path)) ?? resources.OpenFile(path);
                if (file == null)
                {
                    context.Response.StatusCode = 404;
                    return;
                }

                using (file)
                {
                    context.Response.ContentType = MimeMapping.GetMimeMapping(Path.GetFileName(path));
                    await file.CopyToAsync(context.Response.Body);
                }
            });
        }
    }
}
