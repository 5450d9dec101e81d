using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;
using static wsApi.Tests.Service;

namespace wsApi.Tests
{
    public class AuthTests
    {
        [Fact]
        public async Task Login_GivesTokenOnlyForRightCredentials()
        {
            var (status, body) = await Login("admin", "admin123");
            Assert.Equal(200, Code(body));
            Assert.Equal("admin", (string)body["Response"]["username"]);
            Assert.Equal(1, (int)body["Response"]["id"]);
            Assert.False(string.IsNullOrEmpty((string)body["Response"]["token"]));

            (status, body) = await Login("admin", "otraClave");
            Assert.Equal(401, Code(body));
            Assert.Equal("Acceso no autorizado", Message(body));
            Assert.Null(body["Response"]);

            (status, body) = await Login("adm", "admin123");
            Assert.Equal(HttpStatusCode.BadRequest, status);
            Assert.Equal("Parámetros incorrectos", Message(body));
        }

        [Fact]
        public async Task Renew_GivesNewTokenForSessionTokensOnly()
        {
            var (status, body) = await Get("api/authToken/renew?token=" + await AdminToken());
            Assert.Equal(200, Code(body));
            var renewed = (string)body["Response"]["token"];
            Assert.Equal(1, (int)(await Get("api/utils/token/info/" + renewed)).body["Response"]["isValid"]);

            var notSession = (string)(await Login("admin", "admin123", isSessionToken: false)).body["Response"]["token"];
            (status, body) = await Get("api/authToken/renew?token=" + notSession);
            Assert.Equal(HttpStatusCode.BadRequest, status);
            Assert.Equal("No es posible renovar token porque no es un token de sesión", Message(body));

            (status, body) = await Get("api/authToken/renew?token=" + ExpiredToken());
            Assert.Equal(HttpStatusCode.BadRequest, status);
            Assert.Equal("Token expirado", Message(body));

            (status, body) = await Get("api/authToken/renew?token=abc");
            Assert.Equal(HttpStatusCode.BadRequest, status);
            Assert.Equal("Estructura de token inválida", Message(body));
        }

        [Fact]
        public async Task Authorization_RefusesMissingTokensAndRolesWithoutRights()
        {
            var (status, body) = await Get("api/admin/rooms");
            Assert.Equal(HttpStatusCode.Unauthorized, status);
            Assert.Equal(401, Code(body));
            Assert.Equal("Acceso no autorizado", Message(body));

            (status, body) = await Get("api/admin/rooms", ExpiredToken());
            Assert.Equal(HttpStatusCode.Unauthorized, status);
            Assert.Equal("Acceso no autorizado", Message(body));

            // A user whose role (consulta) has no write rights reads, but does not write.
            var admin = await AdminToken();
            var roles = (await Get("api/admin/roles", admin)).body["Response"].AsArray();
            var consulta = (int)roles.Single(rol => (string)rol["name"] == "consulta")["id"];
            var username = Unique("lector");
            await Send(HttpMethod.Post, "api/admin/user", admin, new { name = "Lector", username, password = "lectura1", idRol = consulta });
            var reader = (string)(await Login(username, "lectura1")).body["Response"]["token"];

            Assert.Equal(HttpStatusCode.OK, (await Get("api/admin/rooms", reader)).status);
            (status, body) = await Send(HttpMethod.Post, "api/admin/room", reader, new { name = "Sala" });
            Assert.Equal(HttpStatusCode.Forbidden, status);
            Assert.Equal(403, Code(body));
            Assert.Equal("Permisos insuficientes", Message(body));

            (status, body) = await Send(HttpMethod.Post, "api/admin/room", admin, new { name = Unique("Sala ") });
            Assert.Equal(HttpStatusCode.OK, status);

            // The action's filter serves concurrent requests: the reader is still refused while the
            // admin passes (its empty room then fails validation), and so is a request without a token.
            var answers = await Task.WhenAll(Enumerable.Range(0, 800).Select(i => Send(HttpMethod.Post, "api/admin/room",
                i % 4 == 0 ? reader : i % 4 == 3 ? null : admin, new { name = i % 4 == 0 ? "Sala" : null }, client: Sessionless)));
            for (int i = 0; i < answers.Length; i += 4) Assert.Equal((HttpStatusCode.Forbidden, "Permisos insuficientes"), (answers[i].status, Message(answers[i].body)));
            for (int i = 3; i < answers.Length; i += 4) Assert.Equal((HttpStatusCode.Unauthorized, "Acceso no autorizado"), (answers[i].status, Message(answers[i].body)));
            // The action's roles are still in force once the burst is over.
            (status, body) = await Send(HttpMethod.Post, "api/admin/room", reader, new { name = "Sala" });
            Assert.Equal((HttpStatusCode.Forbidden, "Permisos insuficientes"), (status, Message(body)));
        }
    }
}
