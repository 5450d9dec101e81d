/*
 * Exposes an anonymous POST endpoint that checks a username and password and, on success, returns
 * a JWT built for the user's id. The request model is validated with data annotations first.
 * Invalid input throws, while wrong credentials produce a 401 response object instead of an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

using wsApi.Models.apiResponse;
using wsApi.Models.login;
using wsApi.Libs;
using wsApi.Actions;
using wsApi.Filters;
using RECON_BL;
using System.Dynamic;
using System.ComponentModel.DataAnnotations;
using RECON_DAL.Models;

namespace wsApi.Controllers {
    [ApiExceptionHandlingFilter, apiGetCtrlActFilter]
    [RoutePrefix("api/login")]
    public class LoginController : ApiController
    {
        [Route("authenticate"), HttpPost, AllowAnonymous]
        public async Task<rootResponseModel<ExpandoObject>> Authenticate(LoginRequestModel model) {
            rootResponseModel<ExpandoObject> responseAction = null;

            var validationResults = new List<ValidationResult>();
            var ctx = new ValidationContext(model, serviceProvider: null, items: null);
                
            // validateAllProperties set to true makes every validation attribute on the model
            // count, not just Required. Any failure aborts before the credentials are checked.
            if (!Validator.TryValidateObject(model, ctx, validationResults, validateAllProperties: true)) {
                throw new Exception("Parámetros incorrectos");
            }
            
            Int32? idUsuario;
            // validateUser reports success through its return value and fills idUsuario through
            // out, so idUsuario.Value is read only on the success branch.
            if (new auth_RECON_BL().validateUser(model.Username, model.Password, out idUsuario)) {
                responseAction = new apiResponseAction().make<ExpandoObject>(200, null, data: AuthToken.GenerateTokenJwt(idUsuario.Value, model.Username, model.isSessionToken));
            }
            else {
                // Rejected credentials are returned as a normal response body with code 401 and no
                // token data.
                responseAction = new apiResponseAction().make<ExpandoObject>(401, "Acceso no autorizado");
            }
            return responseAction;
        }
    }
}
