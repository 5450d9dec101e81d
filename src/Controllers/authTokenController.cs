using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

using wsApi.Models.apiResponse;
using wsApi.Libs;
using wsApi.Actions;
using System.IdentityModel.Tokens.Jwt;
using System.Dynamic;
using wsApi.Filters;

namespace wsApi.Controllers {
    /// <summary>
    /// This controller can be called without signing in, because renewing relies on the old token
    /// being valid.
    /// </summary>
    [ApiExceptionHandlingFilter, apiGetCtrlActFilter]
    [RoutePrefix("api/authToken")]
    public class authTokenController : ApiController
    {
        [Route("renew"), HttpGet, AllowAnonymous]
        public async Task<rootResponseModel<ExpandoObject>> renew(string token = null) {
            if (string.IsNullOrEmpty(token)) {
                // A missing token is rejected before any parsing happens.
                throw new Exception("Parámetros incorrectos");
            }

            dynamic infoToken = AuthToken.GetTokenInfo(token);
            // GetTokenInfo reports an invalid token through isValid 0 and its reason. The token must
            // pass this check before its claims are read below.
            if (infoToken.isValid == 0) {// si no es valido el token lanzar una excepción
                throw new Exception(infoToken.reason);
            }

            // comprobar que el token sea de sesión = true
            JwtSecurityToken jwtToken = new JwtSecurityTokenHandler().ReadToken(token) as JwtSecurityToken;
            // First throws if a claim is missing, and Parse throws on a non-numeric sid or a
            // non-boolean role. All of these reach the exception filter.
            Int32 idUsuario = Int32.Parse(jwtToken.Claims.First(claim => claim.Type == "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/sid").Value);
            // The "role" claim holds the session flag as text, for example "True". It is not a
            // role name.
            bool isSessionToken = bool.Parse(jwtToken.Claims.First(claim => claim.Type == "role").Value);
            string username = jwtToken.Claims.First(claim => claim.Type == "unique_name").Value;

            if (!isSessionToken) {
                throw new Exception("No es posible renovar token porque no es un token de sesión");
            }

            // Only session tokens get here. The new token is always issued as a session token,
            // under the same user id and name.
            return new apiResponseAction().make<ExpandoObject>(200, null, data: AuthToken.GenerateTokenJwt(idUsuario, username, true));
        }
    }
}
