/*
 * Records one request in the log table through log_RECON_BL. The constructor takes a snapshot of
 * the current request: its Guid from the session, its controller and action, the stored bearer
 * token and the user id read from its sid claim, the URL, method, query string and form fields.
 * register then adds the status code, the message and the exception serialized as JSON, and the
 * generic overload also serializes a response object. Both overloads insert the same snapshot, so
 * fields set by one call are overwritten by the next.
 */
using RECON_BL;
using RECON_DAL;
using wsApi.Libs;
using System;
using System.Linq.Expressions;
using System.Linq;
using Newtonsoft.Json;
using RECON_DAL.Entities;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;

namespace wsApi.Libs
{
    public class log
    {
        tblLog logItem;
        public log()
        {
            // Obtener uid de peticion
            Guid uid = (Guid)System.Web.HttpContext.Current.Session["requestUid"];
            string[] ctrlAction = ControllerAndActionRequest.get(System.Web.HttpContext.Current);
            string bearerToken = (string)System.Web.HttpContext.Current.Session["bearerToken"];
            // idUser stays null unless a token is stored and its sid claim parses as an integer.
            int? idUser = null;
            if (!string.IsNullOrEmpty(bearerToken))
            {
                // The header is stored before it is validated; a value that is not one of our tokens
                // leaves idUser null and is still logged.
                try
                {
                    var jwtHandler = new JwtSecurityTokenHandler();
                    var jwtToken = jwtHandler.ReadToken(bearerToken) as JwtSecurityToken;

                    idUser = int.Parse(jwtToken.Claims.First(claim => claim.Type == "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/sid").Value);
                }
                catch (Exception ex) { }
            }

            var parametersPOST = string.Empty;
            try
            {
                // Form.ToString gives all posted form fields as one URL-encoded string, and any
                // failure reading them leaves it empty.
                parametersPOST = System.Web.HttpContext.Current.Request.Form.ToString();
            }
            catch (Exception ex) { }

            logItem = new tblLog
            {
                uId = uid,
                fIns = DateTime.Now,
                controller = ctrlAction[0],
                action = ctrlAction[1],
                url = System.Web.HttpContext.Current.Request.Url.OriginalString,
                requestType = System.Web.HttpContext.Current.Request.RequestType,
                parametersGET = System.Web.HttpContext.Current.Request.Url.Query,
                parametersPOST = parametersPOST,
                idUser = idUser,
                bearerToken = bearerToken
            };
        }
        void fillDataModel(int statusCode, string message, Exception exception = null)
        {
            logItem.statusCode = statusCode;
            logItem.message = message;
            // The exception is stored as its full JSON serialization, inner exceptions included.
            logItem.exception = exception != null ? JsonConvert.SerializeObject(exception) : null;
        }
        public void register(
            int statusCode,
            string message,
            Exception exception = null
        )
        {
            fillDataModel(statusCode, message, exception);
            // The non-generic overload clears response, so no earlier value is stored.
            logItem.response = null;

            new log_RECON_BL().insert(logItem);
        }
        public void register<TModel>(
            int statusCode,
            string message,
            TModel response,
            Exception exception = null
        ) where TModel : class, new()
        {
            fillDataModel(statusCode, message, exception);
            logItem.response = JsonConvert.SerializeObject(response);

            new log_RECON_BL().insert(logItem);
        }
    }
}
