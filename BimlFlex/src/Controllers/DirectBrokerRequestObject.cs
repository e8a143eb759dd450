/*
 * Pairs an API key with the request content it is sent with.
 */
namespace BimlFlex.Controllers
{
    public class DirectBrokerRequestObject
    {
		public string apiKey { get; set; }
		public DirectBrokerRequestContent requestContent { get; set; }
    }
}
