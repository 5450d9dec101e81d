using RECON_DAL;
using RECON_DAL.Models;
using System.Linq;

namespace RECON_BL
{
    public class auth_RECON_BL
    {
        readonly database_RECON_DAL database = new database_RECON_DAL();

        /// <summary>
        /// True, with the user's id, when a user has this username and this password.
        /// </summary>
        public bool validateUser(string username, string password, out int? idUsuario)
        {
            var user = database.query<caUserResponseModel_RECON_DAL>(
                "SELECT * FROM caUser WHERE username = @username AND password = passwordHash(salt, @password)",
                new { username, password }).SingleOrDefault();
            idUsuario = user != null ? user.id : (int?)null;
            return user != null;
        }

        /// <summary>
        /// True when the user's role is one of roles.
        /// </summary>
        public bool validateRolAccess(int idUser, string[] roles)
        {
            return database.query<caRolResponseModel_RECON_DAL>(
                "SELECT r.* FROM caRol r JOIN caUser u ON u.idRol = r.id WHERE u.id = @idUser",
                new { idUser }).Any(rol => roles.Contains(rol.name));
        }
    }
}
