/*
 * Sets up the Web API application and handles concerns that span each request. Session state is
 * required on every request after authentication, because the filters, the token reader and the
 * log keep per-request data in the session. Before each handler runs, a fresh request Guid and a
 * started BenchMark keyed by that Guid are stored there. Unhandled errors reach Application_Error,
 * which logs them and writes a JSON error body itself.
 */
using System;
using System.Security.Claims;
using System.Security.Principal;
using System.Web;
using System.Web.SessionState;
using System.Security.Cryptography.X509Certificates;
using System.Web.Http;
using System.Web.Routing;
using System.IdentityModel.Tokens.Jwt;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using wsApi.Actions;
using wsApi.Libs;
using wsApi.Models.apiResponse;
using System.Net;

namespace wsApi
{
    public class WebApiApplication : System.Web.HttpApplication
    {
        public override void Init()
        {
            PostAuthenticateRequest += new EventHandler(MvcApplication_PostAuthenticateRequest);
            base.Init();
        }

        private void MvcApplication_PostAuthenticateRequest(object sender, EventArgs e)
        {
            HttpContext.Current.SetSessionStateBehavior(SessionStateBehavior.Required);
        }

        protected void Application_Start()
        {
            GlobalConfiguration.Configure(WebApiConfig.Register);
        }

        protected void Application_PreRequestHandlerExecute(object sender, EventArgs e)
        {

            // The log constructor reads this Guid from the session, so it must be set before
            // anything logs.
            Session["requestUid"] = Guid.NewGuid();
            BenchMark benchMark = new BenchMark();
            benchMark.init(Session["requestUid"].ToString());
            Session["benchMark"] = benchMark;
            // The session outlives the request; a token stored by an earlier request is not this one's.
            Session.Remove("bearerToken");
        }
        protected void Application_Error(object sender, EventArgs e)
        {
            Exception exception = Server.GetLastError();
            // Clearing the error stops ASP.NET from rendering its own error page after this
            // handler.
            Server.ClearError();

            if (exception == null) exception = new Exception("Error no controlado");

            // An HttpException keeps its own code, an AuthenticationException is answered with 401
            // and anything else with 406.
            int httpCode = 406;
            if (exception is HttpException || exception is System.Security.Authentication.AuthenticationException)
            {
                httpCode = exception is HttpException ? (exception as HttpException).GetHttpCode() : (int)HttpStatusCode.Unauthorized;
            }
            HttpStatusCode httpState;
            Enum.TryParse(httpCode.ToString(), true, out httpState);

            Context.ClearError();
            Response.Clear();
            Response.StatusCode = httpCode;
            Response.TrySkipIisCustomErrors = true;

            // Crear respuesta y agregarla al cuerpo de la respuesta
            Response.AppendHeader("Content-Type", "application/json");
            // A status description holds one line of at most 512 characters.
            var description = exception.Message.Split('\r', '\n')[0];
            Response.StatusDescription = description.Length > 512 ? description.Substring(0, 512) : description;
            // The body uses the envelope with code 0, while the HTTP status carries the mapped
            // code.
            Response.Write(
                JsonConvert.SerializeObject(
                    new apiResponseAction().make(0, exception.Message, false)
                )
            );
            // Logging comes before Response.End, which ends the request by aborting the thread, so
            // any later line would not run.
            new Libs.log().register(0, exception.Message, exception);
            Response.End();
        }
    }
}
