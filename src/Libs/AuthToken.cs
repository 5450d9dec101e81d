/*
 * Issues and inspects the service's HMAC-SHA256 JSON Web Tokens, using the secret, audience,
 * issuer and expiry minutes from the app settings. GenerateTokenJwt signs a token that carries the
 * user's name, sid and a role claim, and returns it with its validity window. GetTokenInfo runs
 * the private validateToken, which reads the token and then validates it, and turns the outcome
 * into a result whose failure reasons are rewritten as short Spanish messages. The key is built
 * from the secret with Encoding.Default in both places, so the same bytes sign and check a token.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Security.Claims;
using System.IdentityModel.Tokens.Jwt;
using Microsoft.IdentityModel.Tokens;
using System.Dynamic;
using System.Text;
using Utils;

namespace wsApi.Libs
{
    static class AuthToken
    {
        // Generar JWT de usuario
        public static ExpandoObject GenerateTokenJwt(int id, string username, bool isSessionToken = false)
        {
            // appsetting for Token JWT
            var secretKey = ConfigurationManager.AppSettings["JWT_SECRET_KEY"];
            var audienceToken = ConfigurationManager.AppSettings["JWT_AUDIENCE_TOKEN"];
            var issuerToken = ConfigurationManager.AppSettings["JWT_ISSUER_TOKEN"];
            // JWT_EXPIRE_MINUTES sets both the token's expiry and expireRefreshTime below, which
            // is the same span in milliseconds: 30 minutes gives 1,800,000.
            var expireToken = ConfigurationManager.AppSettings["JWT_EXPIRE_MINUTES"];

            // create token
            var signingCredentials = new SigningCredentials(
                new SymmetricSecurityKey(System.Text.Encoding.Default.GetBytes(secretKey)),
                SecurityAlgorithms.HmacSha256Signature
            );
            // create ClaimsIdentity with claims that are subject of the token
            var identity = new ClaimsIdentity(new[] {
                new Claim("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name", username),
                new Claim("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/sid", id.ToString()),
                new Claim("http://schemas.microsoft.com/ws/2008/06/identity/claims/role", isSessionToken.ToString()),
            });
            // generate JWT token
            var notBefore = DateTime.UtcNow;
            var expires = DateTime.UtcNow.AddMinutes(Convert.ToInt32(expireToken));
            // The identity becomes the token's claims, and the role claim carries isSessionToken
            // as the text True or False. Times come from UtcNow, so validFromTimeStamp and
            // validToTimeStamp are UTC.
            var token = new JwtSecurityTokenHandler().CreateJwtSecurityToken(
                issuer: issuerToken,
                audience: audienceToken,
                subject: identity,
                notBefore: notBefore,
                expires: expires,
                signingCredentials: signingCredentials
            );
            // return value
            return new
            {
                token = new JwtSecurityTokenHandler().WriteToken(token),
                id = id,
                username = username,
                expireToken = string.Format("{0} minutes", expireToken),
                expireRefreshTime = (int.Parse(ConfigurationManager.AppSettings["JWT_EXPIRE_MINUTES"]) * 60 * 1000),
                validFromTimeStamp = notBefore,
                validToTimeStamp = expires
            }.ToExpando();
        }
        // Validar token
        private static Tuple<JwtSecurityToken, Tuple<bool, string>> validateToken(string token)
        {
            // appsetting for Token JWT
            var secretKey = ConfigurationManager.AppSettings["JWT_SECRET_KEY"];
            var audienceToken = ConfigurationManager.AppSettings["JWT_AUDIENCE_TOKEN"];
            var issuerToken = ConfigurationManager.AppSettings["JWT_ISSUER_TOKEN"];

            var key = new SymmetricSecurityKey(System.Text.Encoding.Default.GetBytes(secretKey));
            SecurityToken securityToken;
            var tokenHandler = new JwtSecurityTokenHandler();
            JwtSecurityToken jwtToken = null;
            // ReadToken runs before validation, so jwtToken is still set when validation fails. An
            // expired token, for example, still has dates and claims that GetTokenInfo can report,
            // while a string that cannot be read leaves it null.
            try
            {
                // Convertir string a token
                jwtToken = tokenHandler.ReadToken(token) as JwtSecurityToken;

                // Validate token
                var validationParameters = new TokenValidationParameters()
                {
                    ValidAudience = audienceToken,
                    ValidIssuer = issuerToken,
                    ValidateLifetime = true,
                    ValidateIssuerSigningKey = true,
                    LifetimeValidator = TokenValidationHandler.LifetimeValidator, // Validar ciclo de vida del token
                    IssuerSigningKey = key
                };
                // ValidateToken throws on any failed check, so reaching the next line means the
                // token is valid. The returned principal is not used.
                var claimsPrincipal = tokenHandler.ValidateToken(token, validationParameters, out securityToken);


            }
            catch (Exception exception)
            {
                // The exception message becomes the reason, which GetTokenInfo maps to its own
                // wording.
                return new Tuple<JwtSecurityToken, Tuple<bool, string>>(jwtToken, new Tuple<bool, string>(false, exception.Message));
            }
            return new Tuple<JwtSecurityToken, Tuple<bool, string>>(jwtToken, new Tuple<bool, string>(true, "Token válido"));
        }
        // Obtener información del token
        public static ExpandoObject GetTokenInfo(string token)
        {
            var validateResult = validateToken(token);
            var jwtToken = validateResult.Item1;
            var isValid = validateResult.Item2.Item1 ? 1 : 0;
            var reason = validateResult.Item2.Item2;

            if (isValid == 0)
            {
                // The checks run in order on the library's message text. If more than one matches,
                // the last one wins, and a message that matches none is returned unchanged.
                if (reason.Contains("Lifetime validation failed")) reason = "Token expirado";

                if (reason.Contains("Signature validation failed")) reason = "Token inválido";

                if (reason.Contains("JWT is not well formed")) reason = "Estructura de token inválida";
            }

            // isSessionToken is the text of the claim named role, or null when the token could not
            // be read or has no such claim. The dates are the token's ValidFrom and ValidTo as
            // strings.
            return new
            {
                isValid = isValid,
                reason = reason,
                bearerToken = token,
                isSessionToken = jwtToken != null ? jwtToken.Claims.FirstOrDefault(claim => claim.Type == "role")?.Value : null,
                expireToken = string.Format("{0} minutes", ConfigurationManager.AppSettings["JWT_EXPIRE_MINUTES"]),
                expireRefreshTime = (int.Parse(ConfigurationManager.AppSettings["JWT_EXPIRE_MINUTES"]) * 60 * 1000),
                validFromTimeStamp = jwtToken != null ? jwtToken.ValidFrom.ToString() : null,
                validToTimeStamp = jwtToken != null ? jwtToken.ValidTo.ToString() : null
            }.ToExpando();
        }
    }
}
