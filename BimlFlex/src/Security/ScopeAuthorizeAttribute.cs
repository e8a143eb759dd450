using System.Web.Http;
using System.Web.Http.Controllers;

namespace BimlFlex.Security
{
    /// <summary>
    /// Stand-in for the sign-in service's scope check, which is not rebuilt: every request is
    /// authorized. The scope itself comes from the Global-Filter header.
    /// </summary>
    public class ScopeAuthorizeAttribute : AuthorizeAttribute
    {
        protected override bool IsAuthorized(HttpActionContext actionContext)
        {
            return true;
        }
    }
}
