/*
 * Two Web API action filters: one marks an existing response as chunked after the action runs, and
 * the other stops the action before it runs when model binding has left the model state invalid.
 */
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using System.Web.Http.ModelBinding;
using System.Net.Http;
using System.Net;

namespace System.Web.Http.Filters
{
    // Attribute to force an encoded response
    public class StreamedResponseAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuted(HttpActionExecutedContext actionExecutedContext)
        {
            // When no response exists there is no header collection to set, so the filter does
            // nothing.
            if (actionExecutedContext.Response != null)
            {
                actionExecutedContext.Response.Headers.TransferEncodingChunked = true;
            }
        }
    }

    // Custom attribute for validating model state
    public class ValidationActionFilter : ActionFilterAttribute
    {
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            ModelStateDictionary modelState = actionContext.ModelState;

            // Setting Response here ends the pipeline early: the action never runs, and the client
            // gets a 400 whose body carries the model state errors.
            if (!modelState.IsValid)
                actionContext.Response = actionContext.Request.CreateErrorResponse(HttpStatusCode.BadRequest, modelState);
        }
    }

}
