/*
 * Before an action runs, saves its controller and action names in the session, where
 * ControllerAndActionRequest reads them for the log.
 */
using System.Web;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace wsApi.Filters
{
    public class apiGetCtrlActFilter : ActionFilterAttribute
    {
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            HttpContext.Current.Session["apiGetCtrlAct"] = new string[] { actionContext.ControllerContext.ControllerDescriptor.ControllerName, actionContext.ActionDescriptor.ActionName };
        }
    }
}
