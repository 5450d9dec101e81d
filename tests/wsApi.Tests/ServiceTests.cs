/*
 * Checks service-wide behaviour that is not tied to one catalog: the root info reply, the error
 * envelope for unknown paths, CORS headers, the token inspection route and the MD5 upload route.
 * Most calls are sent without a token. TokenInfo signs in as the seed user only to get a valid
 * token, and uses ExpiredToken for the expired case.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xunit;
using static wsApi.Tests.Service;

namespace wsApi.Tests
{
    public class ServiceTests
    {
        [Fact]
        public async Task Root_GivesApiInfo()
        {
            var (status, body) = await Get("");
            Assert.Equal(HttpStatusCode.OK, status);
            Assert.Equal("wsApi", (string)body["name"]);
        }

        [Fact]
        public async Task UnknownPath_GivesEnvelopeFromApplicationError()
        {
            var (status, body) = await Get("api/utils/nothing");
            // An unknown path answers HTTP 404 while the envelope code is 0, and the envelope
            // message names the path.
            Assert.Equal(HttpStatusCode.NotFound, status);
            Assert.Equal(0, Code(body));
            Assert.Contains("api/utils/nothing", Message(body));
        }

        [Fact]
        public async Task Cors_AnswersPreflightAndMarksResponses()
        {
            // The preflight reply must allow any origin and must echo the requested method and
            // headers.
            var preflight = new HttpRequestMessage(HttpMethod.Options, "api/login/authenticate");
            preflight.Headers.Add("Origin", "http://cliente.example");
            preflight.Headers.Add("Access-Control-Request-Method", "POST");
            preflight.Headers.Add("Access-Control-Request-Headers", "content-type");
            var response = await Http.SendAsync(preflight);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal("*", response.Headers.GetValues("Access-Control-Allow-Origin").Single());
            Assert.Equal("POST", response.Headers.GetValues("Access-Control-Allow-Methods").Single());
            Assert.Equal("content-type", response.Headers.GetValues("Access-Control-Allow-Headers").Single());

            // An ordinary request that carries an Origin header must also get the allow-origin
            // header back.
            var get = new HttpRequestMessage(HttpMethod.Get, "api/utils/token/info/abc");
            get.Headers.Add("Origin", "http://cliente.example");
            Assert.Equal("*", (await Http.SendAsync(get)).Headers.GetValues("Access-Control-Allow-Origin").Single());
        }

        [Fact]
        public async Task TokenInfo_ReportsValidityAndReason()
        {
            var valid = (await Get("api/utils/token/info/" + await AdminToken())).body["Response"];
            // isValid is an integer, 1 or 0; isSessionToken is reported as the string True,
            // matching the flag that Login sends by default.
            Assert.Equal(1, (int)valid["isValid"]);
            Assert.Equal("True", (string)valid["isSessionToken"]);
            Assert.NotNull((string)valid["validToTimeStamp"]);

            var malformed = (await Get("api/utils/token/info/abc")).body["Response"];
            // A value that is not a token at all is reported as invalid, with a structure reason.
            Assert.Equal(0, (int)malformed["isValid"]);
            Assert.Equal("Estructura de token inválida", (string)malformed["reason"]);

            // A token from elsewhere, with none of this service's claims: {"alg":"HS256"}.{"sub":"x"}.sig
            var foreign = (await Get("api/utils/token/info/eyJhbGciOiJIUzI1NiJ9.eyJzdWIiOiJ4In0.c2ln")).body["Response"];
            Assert.Equal(0, (int)foreign["isValid"]);
            // A token without this service's claims comes back with a null isSessionToken.
            Assert.Null((string)foreign["isSessionToken"]);

            var expired = (await Get("api/utils/token/info/" + ExpiredToken())).body["Response"];
            // ExpiredToken has a valid signature and the right issuer and audience, so expiry must
            // be the only reason given.
            Assert.Equal(0, (int)expired["isValid"]);
            Assert.Equal("Token expirado", (string)expired["reason"]);
        }

        [Fact]
        public async Task HashMd5_GivesEachFilesHash()
        {
            // Each part carries a file name, and the reply maps every file name to the lowercase
            // hex MD5 of that part's bytes.
            var form = new MultipartFormDataContent
            {
                { new ByteArrayContent(Encoding.ASCII.GetBytes("hello")), "a", "hello.txt" },
                { new ByteArrayContent(Encoding.ASCII.GetBytes("world")), "b", "world.txt" }
            };
            var (status, body) = await Send(HttpMethod.Post, "api/utils/hash/md5", content: form);
            Assert.Equal(HttpStatusCode.OK, status);
            Assert.Equal("5d41402abc4b2a76b9719d911017c592", (string)body["Response"]["hello.txt"]);
            Assert.Equal("7d793037a0760186574b0282f2f435e7", (string)body["Response"]["world.txt"]);
        }

        [Fact]
        public async Task HashMd5_RefusesWhatIsNotMultipart()
        {
            // A JSON body instead of multipart content is refused with HTTP 400 and envelope code
            // 400.
            var (status, body) = await Send(HttpMethod.Post, "api/utils/hash/md5", json: new { a = 1 });
            Assert.Equal(HttpStatusCode.BadRequest, status);
            Assert.Equal(400, Code(body));
            Assert.Equal("Medio no soportado", Message(body));
        }
    }
}
