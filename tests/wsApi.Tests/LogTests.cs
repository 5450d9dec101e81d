/*
 * Checks that each request the service answers leaves exactly one row in tblLog, reading the row
 * straight from the database through the connection string in Web.config. Row ties a response to
 * its row by the Uid in the response envelope. The test sends a sign-in, a failed sign-in, an
 * authorized list, a call with a malformed token, a call that fails validation and a call to an
 * unknown path, and checks what each row records.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Npgsql;
using Xunit;
using static wsApi.Tests.Service;

namespace wsApi.Tests
{
    public class LogTests
    {
        // The row that the response with this envelope wrote; its uid is the envelope's.
        static (string controller, string action, int statusCode, int? idUser, string exception, string response, string bearerToken) Row(System.Text.Json.Nodes.JsonNode body)
        {
            using var connection = new NpgsqlConnection(ConnectionString);
            connection.Open();
            using var command = new NpgsqlCommand("SELECT controller, action, statusCode, idUser, exception, response, bearerToken FROM tblLog WHERE uId = @uid", connection);
            // The envelope's Uid string is parsed into a Guid before it is bound to the uId
            // parameter.
            command.Parameters.AddWithValue("uid", Guid.Parse((string)body["Api"]["Uid"]));
            using var reader = command.ExecuteReader();
            Assert.True(reader.Read());
            // Nullable columns are checked with IsDBNull first, because GetString and GetInt32
            // throw on null; controller, action and statusCode are read as always present.
            var row = (reader.GetString(0), reader.GetString(1), reader.GetInt32(2), reader.IsDBNull(3) ? null : (int?)reader.GetInt32(3),
                reader.IsDBNull(4) ? null : reader.GetString(4), reader.IsDBNull(5) ? null : reader.GetString(5), reader.IsDBNull(6) ? null : reader.GetString(6));
            // A second Read must find nothing, so one response has written exactly one row.
            Assert.False(reader.Read());
            return row;
        }

        [Fact]
        public async Task EveryResponse_WritesOneRow()
        {
            var login = Row((await Login("admin", "admin123")).body);
            Assert.Equal(("Login", "Authenticate", 200), (login.controller, login.action, login.statusCode));
            Assert.Contains("token", login.response);

            var badLogin = Row((await Login("admin", "otraClave")).body);
            Assert.Equal(("Login", "Authenticate", 401), (badLogin.controller, badLogin.action, badLogin.statusCode));

            var admin = Row((await Get("api/admin/rooms", await AdminToken())).body);
            // The seed user is expected to be logged with id 1.
            Assert.Equal(("admin", "RoomsGetAll", 200, (int?)1), (admin.controller, admin.action, admin.statusCode, admin.idUser));
            Assert.NotNull(admin.response);

            // A value that is not a token is logged without a user.
            var malformed = Row((await Get("api/admin/rooms", "abc")).body);
            Assert.Equal(("admin", "RoomsGetAll", (int?)null, "abc"), (malformed.controller, malformed.action, malformed.idUser, malformed.bearerToken));

            var error = Row((await Send(HttpMethod.Get, "api/admin/room/", await AdminToken())).body);
            // A validation failure is expected to log statusCode 0 and to keep the envelope
            // message in the exception column.
            Assert.Equal(("admin", "RoomsGetSingle", 0), (error.controller, error.action, error.statusCode));
            Assert.Contains("Parámetros incorrectos", error.exception);

            var unknown = Row((await Get("api/utils/nothing")).body);
            // An unknown path also logs status 0 with no user and no token, and the exception
            // column names HttpException.
            Assert.Equal((0, null, null), (unknown.statusCode, unknown.idUser, unknown.bearerToken));
            Assert.Contains("HttpException", unknown.exception);
        }
    }
}
