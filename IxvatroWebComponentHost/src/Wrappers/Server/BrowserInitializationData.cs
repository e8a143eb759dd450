/*
 * Holds the name, component and script that EventListenerHost pushes into a loaded page.
 */
namespace Ixvatro.WebComponentHost.Wrappers.Server
{
    public class BrowserInitializationData
    {
        public string InitializationScript { get; set; }
        public string Name { get; set; }
        public string Component { get; set; }
    }
}
