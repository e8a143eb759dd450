/*
 * Extends the default OData batch handler to repair the URLs of requests inside change sets. After
 * the base class parses the batch, each request in each change set has its URI rebuilt with every
 * "odata/odata" collapsed to "odata". Operations outside change sets are returned exactly as
 * parsed, and base URI resolution is passed straight to the base class.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using Microsoft.AspNet.OData.Batch;
using Newtonsoft.Json;

namespace System.Web.OData
{
    public class CustomODataBatchHandler : DefaultODataBatchHandler
    {
        public CustomODataBatchHandler(HttpServer httpServer) : base(httpServer)
        {
        }

        public override async Task<System.Collections.Generic.IList<ODataBatchRequestItem>> ParseBatchRequestsAsync(Net.Http.HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var parsedRequests = await base.ParseBatchRequestsAsync(request, cancellationToken);

            foreach (ChangeSetRequestItem changeSetRequest in parsedRequests.OfType<ChangeSetRequestItem>())
            {
                foreach (Net.Http.HttpRequestMessage messageInChangeSet in changeSetRequest.Requests)
                {
                    // Remove the duplicated odata in the URI
                    messageInChangeSet.RequestUri = new Uri(messageInChangeSet.RequestUri.OriginalString.Replace("odata/odata", "odata"));
                }
            }

            return parsedRequests;
        }

        public override Uri GetBaseUri(Net.Http.HttpRequestMessage request)
        {
            return base.GetBaseUri(request);
        }
    }
}
