using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Claims;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Http;
using System.Web.Http.Controllers;
using wsApi.Actions;
using wsApi.Libs;
using System.IdentityModel.Tokens.Jwt;
using RECON_BL;

namespace wsApi.Filters
{
    /// <summary>
    /// Token and role checks run only for actions whose action or controller carries this
    /// attribute.
    /// </summary>
    public class JWTAuthorizeFilter : AuthorizeAttribute
    {
        /// <summary>
        /// If the method has custom attributes, they will get OnAuthentication method. If there is no token, the response is unauthorized
        /// </summary>
        /// 
        // One instance of the filter serves every request to its action, so the reason and status of
        // a refusal are kept per thread: a request runs its whole check on one thread.
        [ThreadStatic]
        static String _reason;

        /// <summary>
        /// Bypass skips the token and role checks, but OnAuthorization still answers 401 when the
        /// Authorization header is missing.
        /// </summary>
        public bool ByPassAuthorization { get; set; }

        private IEnumerable<JWTAuthorizeFilter> GetApiAuthorizeAttributes(HttpActionDescriptor descriptor)
        {
            return descriptor.GetCustomAttributes<JWTAuthorizeFilter>(true)
                                   .Concat(descriptor.ControllerDescriptor.GetCustomAttributes<JWTAuthorizeFilter>(true));
        }

        private bool IsSecuredApiCallRequested(HttpActionContext actionContext)
        {
            var attributes = GetApiAuthorizeAttributes(actionContext.ActionDescriptor);
            if (attributes != null && attributes.Any())
                return true;
            else
                return false;
        }

        [ThreadStatic]
        private static HttpStatusCode statusCode;

        public override void OnAuthorization(HttpActionContext actionContext)
        {
            // Actions without the attribute on the action or the controller pass untouched.
            if (IsSecuredApiCallRequested(actionContext))
            {
                string incomingToken;
                // Verificar extraer token y sí asume que tiene la palabra bearer opcional
                if (!Libs.TokenValidationHandler.TryRetrieveToken(actionContext.Request, out incomingToken))
                {
                    _reason = "Acceso no autorizado";
                    statusCode = HttpStatusCode.Unauthorized;
                    HandleUnauthorizedRequest(actionContext);
                    return;
                }

                // The base class honours AllowAnonymous and then calls IsAuthorized.
                base.OnAuthorization(actionContext);
            }
        }

        /// <summary>
        /// While the authorization method is overriden, the authentication method will be called first
        /// </summary>
        protected override bool IsAuthorized(HttpActionContext actionContext)
        {
            // Saltar la autencificación y autorización si la bandera esta activa
            if (ByPassAuthorization || GetApiAuthorizeAttributes(actionContext.ActionDescriptor).Any(x => x.ByPassAuthorization == true))
            {
                return true;
            }

            string token;
            Libs.TokenValidationHandler.TryRetrieveToken(actionContext.Request, out token);

            // The token is validated before the role lookup, because IsValidRole reads its claims
            // without checking them.
            if (!IsValidRequestToken(token))
            {
                // Status and reason were already set by IsValidRequestToken; the base class then
                // answers through HandleUnauthorizedRequest.
                return false;
            }
            else if (!IsValidRole(token))
            {
                _reason = "Permisos insuficientes";
                statusCode = HttpStatusCode.Forbidden;
                return false;
            }
            // Roles were already checked against the database (validado por el rol del usuario), so
            // only the authenticated principal set in IsValidRequestToken is checked here. Roles is
            // not cleared for a base check, because concurrent requests share this instance.
            var principal = actionContext.ControllerContext.RequestContext.Principal;
            return principal != null && principal.Identity != null && principal.Identity.IsAuthenticated;
        }

        // The refusal carries the status and reason set by the check that failed, in the service's envelope.
        protected override void HandleUnauthorizedRequest(HttpActionContext actionContext)
        {
            actionContext.Response = actionContext.Request.CreateResponse(statusCode, new apiResponseAction().make((int)statusCode, _reason));
        }

        //Verifica el token
        private bool IsValidRequestToken(String token)
        {

            try
            {
                string secretKey = ConfigurationManager.AppSettings["JWT_SECRET_KEY"];
                var audienceToken = ConfigurationManager.AppSettings["JWT_AUDIENCE_TOKEN"];
                var issuerToken = ConfigurationManager.AppSettings["JWT_ISSUER_TOKEN"];

                var key = new SymmetricSecurityKey(Encoding.Default.GetBytes(secretKey));
                SecurityToken securityToken;
                var tokenHandler = new JwtSecurityTokenHandler();

                var validationParameters = new TokenValidationParameters()
                {
                    ValidAudience = audienceToken,
                    ValidIssuer = issuerToken,
                    ValidateLifetime = true,
                    ValidateIssuerSigningKey = true,
                    LifetimeValidator = wsApi.Libs.TokenValidationHandler.LifetimeValidator,
                    IssuerSigningKey = key
                };

                // The validated principal is set on the thread and on HttpContext so later
                // authorization and user code see the token's claims.
                Thread.CurrentPrincipal = tokenHandler.ValidateToken(token, validationParameters, out securityToken);
                HttpContext.Current.User = tokenHandler.ValidateToken(token, validationParameters, out securityToken);
                return true;
            }
            catch (SecurityTokenValidationException e)
            {
                // Signature, issuer, audience and lifetime failures land here as 401; other
                // errors, such as text that is not a JWT, fall through to 500.
                statusCode = HttpStatusCode.Unauthorized;
                _reason = "Acceso no autorizado";
            }
            catch (Exception ex)
            {
                statusCode = HttpStatusCode.InternalServerError;
                _reason = "Internal server error";
            }

            return false;
        }
        //Verifica que el usuario tenga el rol
        private bool IsValidRole(String token)
        {
            try
            {
                // Roles is comma-separated with no trimming: "admin,editor" gives ["admin",
                // "editor"], and "admin, editor" gives " editor".
                if (string.IsNullOrEmpty(Roles)) return true; // No hay roles configurados a los que se deba tener acceso

                var jwtHandler = new JwtSecurityTokenHandler();
                var jwtToken = jwtHandler.ReadToken(token) as JwtSecurityToken;

                var id = int.Parse(jwtToken.Claims.First(claim => claim.Type == "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/sid").Value);

                var auth_RECON_BL = new auth_RECON_BL();
                return auth_RECON_BL.validateRolAccess(id, Roles.Split(','));
            }
            catch (Exception ex)
            {
                // Any failure, including a non-numeric sid or a database error, denies access with
                // a 500 reason.
                statusCode = HttpStatusCode.InternalServerError;
                _reason = "Internal server error";
            }
            return false;
        }

    }
}
