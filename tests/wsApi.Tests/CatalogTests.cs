/*
 * Exercises the catalog endpoints of a running service over HTTP, using the shared Service helpers
 * to send requests, sign in as the seed user and read the response envelope. The admin catalog
 * test runs once per entity and walks one fixed sequence: insert two rows, then list, page,
 * search, fetch by id, update, and finally send invalid input. Each step relies on the rows the
 * earlier steps created, so their order matters. The other tests only read seeded data: roles, the
 * expedient catalogs, and the state and municipality catalogs.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Xunit;
using static wsApi.Tests.Service;

namespace wsApi.Tests
{
    public class CatalogTests
    {
        // Crimes answer their lists and look-ups inside "crimes"; the others answer them as they are.
        static JsonArray Rows(string single, JsonNode response) =>
            single == "crime" ? response["crimes"].AsArray() : response.AsArray();

        /// <summary>
        /// Each row pairs a singular route, used for insert, single fetch and update, with a plural
        /// route, used for list, page and search; every entity is sent the same body with name and
        /// firstSurname.
        /// </summary>
        [Theory]
        [InlineData("room", "rooms")]
        [InlineData("freedom", "freedoms")]
        [InlineData("court", "courts")]
        [InlineData("crime", "crimes")]
        [InlineData("person", "persons")]
        public async Task AdminCatalog_InsertsListsPagesFindsAndUpdates(string single, string plural)
        {
            var token = await AdminToken();
            // The unique tag gives both new rows a name prefix that no other row shares, so the
            // page and search steps below can expect exact matches.
            var tag = Unique("Cat");
            var first = (await Send(HttpMethod.Post, "api/admin/" + single, token, new { name = tag + " uno", firstSurname = "Pérez" })).body["Response"];
            var second = (await Send(HttpMethod.Post, "api/admin/" + single, token, new { name = tag + " dos", firstSurname = "López" })).body["Response"];
            Assert.Equal(tag + " dos", (string)second["name"]);
            // Ids are expected to grow in insertion order, so the second row has the larger id.
            Assert.True((int)second["id"] > (int)first["id"]);

            var all = Rows(single, (await Get("api/admin/" + plural, token)).body["Response"]);
            Assert.Contains(all, row => (int)row["id"] == (int)second["id"]);
            // The page route reads as {plural}/{page}/{size}/{filter}: the filter matches both
            // tagged rows, and with size 1 the test expects page 1 to hold the second row alone.
            var page = Rows(single, (await Get($"api/admin/{plural}/1/1/{tag}", token)).body["Response"]);
            Assert.Equal((int)second["id"], (int)page.Single()["id"]);
            // Search is expected to ignore case: the filter is the upper-cased tag followed by "
            // DOS", and it must still match only the row named tag + " dos".
            var found = Rows(single, (await Get($"api/admin/{plural}/0/10/{tag.ToUpper()} DOS", token)).body["Response"]);
            Assert.Equal((int)second["id"], (int)found.Single()["id"]);

            var one = (await Get($"api/admin/{single}/{first["id"]}", token)).body["Response"];
            // A crime look-up wraps its row in a crimes array, so the name is read from the first
            // element of that array.
            Assert.Equal(tag + " uno", (string)(single == "crime" ? one["crimes"][0] : one)["name"]);
            // int.MaxValue is used as an id that has no row; crimes then answer an empty crimes
            // array, while the other entities answer a null Response.
            var unknown = (await Get($"api/admin/{single}/2147483647", token)).body["Response"];
            Assert.True(single == "crime" ? unknown["crimes"].AsArray().Count == 0 : unknown == null);

            // The update sends the full body with the first row's id; the response must carry the
            // new name, and a fresh fetch confirms it was stored.
            var updated = (await Send(HttpMethod.Patch, "api/admin/" + single, token, new { id = (int)first["id"], name = tag + " tres", firstSurname = "Pérez" })).body["Response"];
            Assert.Equal(tag + " tres", (string)updated["name"]);
            one = (await Get($"api/admin/{single}/{first["id"]}", token)).body["Response"];
            Assert.Equal(tag + " tres", (string)(single == "crime" ? one["crimes"][0] : one)["name"]);

            // An empty name on insert must fail with 400 and the envelope message, which Message
            // trims before the comparison.
            var (status, body) = await Send(HttpMethod.Post, "api/admin/" + single, token, new { name = "", firstSurname = "Pérez" });
            Assert.Equal(HttpStatusCode.BadRequest, status);
            Assert.Equal("Parámetros incorrectos", Message(body));
            (status, body) = await Get($"api/admin/{single}/", token);
            // A single fetch with no id in the path must fail in the same way.
            Assert.Equal(HttpStatusCode.BadRequest, status);
            Assert.Equal("Parámetros incorrectos", Message(body));
        }

        /// <summary>
        /// Creates a user with role 3 and checks that the insert response has no password field,
        /// then signs in with that password. It then updates the name and role without sending a
        /// password and checks that the old password still signs in.
        /// </summary>
        [Fact]
        public async Task Users_AreStoredWithTheirPasswordHiddenAndCanLogIn()
        {
            var token = await AdminToken();
            var username = Unique("usr");
            var (status, body) = await Send(HttpMethod.Post, "api/admin/user", token, new { name = "Capturista " + username, username, password = "secreta1", idRol = 3 });
            var user = body["Response"];
            Assert.Equal(username, (string)user["username"]);
            Assert.Null(user["password"]);
            Assert.Equal(200, Code((await Login(username, "secreta1")).body));

            var one = (await Get("api/admin/user/" + user["id"], token)).body["Response"];
            Assert.Equal(username, (string)one["username"]);
            Assert.Single((await Get("api/admin/users/0/10/" + username, token)).body["Response"].AsArray());

            var updated = (await Send(HttpMethod.Patch, "api/admin/user", token, new { id = (int)user["id"], name = "Revisor", username, idRol = 4 })).body["Response"];
            Assert.Equal(4, (int)updated["idRol"]);
            Assert.Equal(200, Code((await Login(username, "secreta1")).body));

            (status, body) = await Send(HttpMethod.Post, "api/admin/user", token, new { name = "Sin clave", username = Unique("usr") , idRol = 3 });
            // An insert that has no password must be refused with 400.
            Assert.Equal(HttpStatusCode.BadRequest, status);
        }

        [Fact]
        public async Task Roles_ListTheSeededRoles()
        {
            var token = await AdminToken();
            var roles = (await Get("api/admin/roles", token)).body["Response"].AsArray();
            // The seeded roles are expected in exactly this order, and fetching the second entry
            // by its id must return admin.
            Assert.Equal(new[] { "super", "admin", "catalogs", "consulta" }, roles.Select(rol => (string)rol["name"]));
            Assert.Equal("admin", (string)(await Get("api/admin/rol/" + roles[1]["id"], token)).body["Response"]["name"]);
        }

        /// <summary>
        /// Each row pairs a route with one entry that its seeded catalog must hold; the id comes
        /// from the full list, so the test does not depend on fixed seed ids.
        /// </summary>
        [Theory]
        [InlineData("status", "Concluido")]
        [InlineData("judgement", "Absolutoria")]
        [InlineData("quality", "Sentenciado")]
        [InlineData("juristidction", "Fuero federal")]
        [InlineData("confModRev", "Revoca")]
        [InlineData("resolution", "Infundado")]
        [InlineData("gender", "Femenino")]
        public async Task ExpedientCatalog_ListsAllOrById(string route, string entry)
        {
            var token = await AdminToken();
            var all = (await Get("api/expedientCatalogs/" + route, token)).body["Response"].AsArray();
            var id = (int)all.Single(row => (string)row["name"] == entry)["id"];
            var byId = (await Get($"api/expedientCatalogs/{route}?id={id}", token)).body["Response"].AsArray();
            Assert.Equal(entry, (string)byId.Single()["name"]);
            // An id that has no row answers an empty array rather than an error, and the same
            // route without a token answers 401.
            Assert.Empty((await Get($"api/expedientCatalogs/{route}?id=999999", token)).body["Response"].AsArray());
            Assert.Equal(HttpStatusCode.Unauthorized, (await Get("api/expedientCatalogs/" + route)).status);
        }

        [Fact]
        public async Task States_AllByKeyAndByName()
        {
            var token = await AdminToken();
            var states = (await Get("api/catalogs/estados", token)).body["Response"].AsArray();
            // States are keyed by two-digit cve_agee strings that keep the leading zero: key 09
            // gives Ciudad de México, and the name fragment VER must match only the state keyed
            // 30.
            Assert.Contains(states, state => (string)state["nomgeo"] == "Aguascalientes");
            Assert.Equal("Ciudad de México", (string)(await Get("api/catalogs/estado/09", token)).body["Response"]["nomgeo"]);
            var found = (await Get("api/catalogs/estado/buscar/VER", token)).body["Response"].AsArray();
            Assert.Equal("30", (string)found.Single()["cve_agee"]);
        }

        [Fact]
        public async Task Municipalities_AllByKeyAndByName()
        {
            var token = await AdminToken();
            var all = (await Get("api/catalogs/municipios/01", token)).body["Response"].AsArray();
            Assert.True(all.Count > 1);
            // Every municipality listed for state 01 must carry that state key.
            Assert.All(all, municipio => Assert.Equal("01", (string)municipio["cve_agee"]));
            // A single look-up takes the state key and then the municipality key; search takes the
            // state key and then a lower-case name fragment.
            Assert.Equal("Aguascalientes", (string)(await Get("api/catalogs/municipio/01/001", token)).body["Response"].AsArray().Single()["nomgeo"]);
            Assert.Equal("Asientos", (string)(await Get("api/catalogs/municipio/buscar/01/asi", token)).body["Response"].AsArray().Single()["nomgeo"]);

            // The list route with no state key must answer 400 with the envelope message.
            var (status, body) = await Get("api/catalogs/municipios/", token);
            Assert.Equal(HttpStatusCode.BadRequest, status);
            Assert.Equal("Parámetros incorrectos", Message(body));
        }
    }
}
