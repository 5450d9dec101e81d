/*
 * Reads the bearer token from a request and supplies the token lifetime check used wherever tokens
 * are validated.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using Microsoft.IdentityModel.Tokens;


namespace wsApi.Libs
{
    class TokenValidationHandler
    {
        public static bool TryRetrieveToken(HttpRequestMessage request, out string token)
        {
            token = null;
            IEnumerable<string> authzHeaders;
            if (!request.Headers.TryGetValues("Authorization", out authzHeaders) || authzHeaders.Count() > 1)
            {
                return false;
            }
            var bearerToken = authzHeaders.ElementAt(0);
            // Only the exact prefix Bearer followed by a space is removed: Bearer abc gives abc,
            // while bearer abc is kept whole. The result is saved in the session for the log,
            // whether it is valid or not.
            token = bearerToken.StartsWith("Bearer ") ? bearerToken.Substring(7) : bearerToken;
            HttpContext.Current.Session["bearerToken"] = token;
            return true;
        }
        // Validar ciclo de vida del token
        public static bool LifetimeValidator(DateTime? notBefore, DateTime? expires, SecurityToken securityToken, TokenValidationParameters validationParameters)
        {
            // Only the expiry is compared: a token with no expiry, or one at or past it in UTC, is
            // rejected.
            if (expires != null)
                if (DateTime.UtcNow < expires) return true;
            return false;
        }
    }
}
