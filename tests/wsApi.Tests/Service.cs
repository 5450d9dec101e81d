/*
 * Provides the helpers that every test uses to reach a running service. The base address comes
 * from WSAPI_URL or a local default, and settings and the database connection string are read from
 * src/Web.config, found by walking up from the test binaries. Send builds a request with an
 * optional bearer token and a JSON or raw body, and parses any non-empty reply as JSON; Get, Login
 * and AdminToken are shortcuts over it. Code and Message read the envelope, Unique makes fresh
 * names, and ExpiredToken builds an out-of-date token from the service's own settings.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Xml.Linq;

// One request at a time: the tests share one service and one database.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace wsApi.Tests
{
    /// <summary>The started service, its Web.config settings and the seed user.</summary>
    static class Service
    {
        /// <summary>
        /// HttpClient keeps cookies by default, so every request sent through this client shares
        /// them.
        /// </summary>
        public static readonly HttpClient Http = new HttpClient { BaseAddress = new Uri(Environment.GetEnvironmentVariable("WSAPI_URL") ?? "http://127.0.0.1:8080/") };

        /// <summary>A client without cookies, so each request has its own session and up to 16 run side by side.</summary>
        public static readonly HttpClient Sessionless = new HttpClient(new SocketsHttpHandler { UseCookies = false, MaxConnectionsPerServer = 16 }) { BaseAddress = Http.BaseAddress };

        /// <summary>
        /// Loaded when the class is first used; every call to Setting and ConnectionString reads
        /// from this document.
        /// </summary>
        static readonly XDocument webConfig = XDocument.Load(Path.Combine(RepoRoot(), "src", "Web.config"));

        static string RepoRoot()
        {
            // Walks up the parent directories until one contains src/Web.config; if no ancestor
            // does, Parent eventually returns null and the next check throws.
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "src", "Web.config"))) dir = dir.Parent;
            return dir.FullName;
        }

        /// <summary>
        /// First throws when no add element has this key.
        /// </summary>
        public static string Setting(string key) =>
            webConfig.Descendants("add").First(e => (string)e.Attribute("key") == key).Attribute("value").Value;

        public static string ConnectionString =>
            webConfig.Descendants("add").First(e => (string)e.Attribute("name") == "RECON").Attribute("connectionString").Value;

        public static async Task<(HttpStatusCode status, JsonNode body)> Send(HttpMethod method, string path, string token = null, object json = null, HttpContent content = null, HttpClient client = null)
        {
            var request = new HttpRequestMessage(method, path);
            if (token != null) request.Headers.Add("Authorization", "Bearer " + token);
            if (json != null) request.Content = new StringContent(System.Text.Json.JsonSerializer.Serialize(json), Encoding.UTF8, "application/json");
            // A raw content, when given, replaces any JSON body.
            if (content != null) request.Content = content;
            var response = await (client ?? Http).SendAsync(request);
            var text = await response.Content.ReadAsStringAsync();
            // An empty reply gives a null body rather than a parse error.
            return (response.StatusCode, text.Length > 0 ? JsonNode.Parse(text) : null);
        }

        public static Task<(HttpStatusCode status, JsonNode body)> Get(string path, string token = null) => Send(HttpMethod.Get, path, token);

        public static Task<(HttpStatusCode status, JsonNode body)> Login(string username, string password, bool isSessionToken = true) =>
            Send(HttpMethod.Post, "api/login/authenticate", json: new { Username = username, Password = password, isSessionToken });

        /// <summary>A token of the seed user (role super).</summary>
        public static async Task<string> AdminToken() => (string)(await Login("admin", "admin123")).body["Response"]["token"];

        public static int Code(JsonNode body) => (int)body["Api"]["Status"]["Code"];
        public static string Message(JsonNode body) => ((string)body["Api"]["Status"]["Message"]).Trim();

        /// <summary>
        /// Appends eight hex digits of a new Guid, so Unique("Cat") gives an 11-character name such
        /// as Cat followed by 8 hex digits.
        /// </summary>
        public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>A token signed with the service's key whose lifetime ended an hour ago.</summary>
        public static string ExpiredToken()
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            // Encodes as base64url: standard Base64 with the padding stripped and + and / replaced
            // by - and _.
            string part(string json) => Convert.ToBase64String(Encoding.UTF8.GetBytes(json)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            // nbf and iat lie two hours back and exp one hour back; for now = 10000 that gives nbf
            // 2800 and exp 6400. Issuer and audience come from Web.config, so only the lifetime is
            // out of range.
            var unsigned = part("{\"alg\":\"HS256\",\"typ\":\"JWT\"}") + "." + part(
                $"{{\"unique_name\":\"admin\",\"http://schemas.xmlsoap.org/ws/2005/05/identity/claims/sid\":\"1\",\"role\":\"True\"," +
                $"\"nbf\":{now - 7200},\"exp\":{now - 3600},\"iat\":{now - 7200},\"iss\":\"{Setting("JWT_ISSUER_TOKEN")}\",\"aud\":\"{Setting("JWT_AUDIENCE_TOKEN")}\"}}");
            // The signature is HMAC-SHA256 over header.payload, keyed with the UTF-8 bytes of the
            // key setting, and is encoded in the same base64url form.
            var signature = new HMACSHA256(Encoding.UTF8.GetBytes(Setting("JWT_SECRET_KEY"))).ComputeHash(Encoding.UTF8.GetBytes(unsigned));
            return unsigned + "." + Convert.ToBase64String(signature).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }
    }
}
