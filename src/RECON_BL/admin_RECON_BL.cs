using RECON_DAL.Models;
using System.Linq;

namespace RECON_BL
{
    // The catalogues behind api/admin, one table each (db/schema.sql).
    public class rooms_RECON_BL : catalog_RECON_BL<caRoomResponseModel_RECON_DAL, caRoomInsertModel_RECON_DAL, caRoomUpdateModel_RECON_DAL>
    {
        public rooms_RECON_BL() : base("caRoom") { }
    }

    public class freedoms_RECON_BL : catalog_RECON_BL<caFreedomResponseModel_RECON_DAL, caFreedomInsertModel_RECON_DAL, caFreedomUpdateModel_RECON_DAL>
    {
        public freedoms_RECON_BL() : base("caFreedom") { }
    }

    public class courts_RECON_BL : catalog_RECON_BL<caCourtResponseModel_RECON_DAL, caCourtInsertModel_RECON_DAL, caCourtUpdateModel_RECON_DAL>
    {
        public courts_RECON_BL() : base("caCourt") { }
    }

    public class persons_RECON_BL : catalog_RECON_BL<caPersonResponseModel_RECON_DAL, caPersonInsertModel_RECON_DAL, caPersonUpdateModel_RECON_DAL>
    {
        public persons_RECON_BL() : base("caPerson") { }
    }

    public class roles_RECON_BL : catalog_RECON_BL<caRolResponseModel_RECON_DAL>
    {
        public roles_RECON_BL() : base("caRol") { }
    }

    /// <summary>
    /// Lists and look-ups by id answer one model that holds the crimes found.
    /// </summary>
    public class crimes_RECON_BL
    {
        readonly catalog_RECON_BL<caCrimeDataResponseModel_RECON_DAL, caCrimeInsertModel_RECON_DAL, caCrimeUpdateModel_RECON_DAL> crimes =
            new catalog_RECON_BL<caCrimeDataResponseModel_RECON_DAL, caCrimeInsertModel_RECON_DAL, caCrimeUpdateModel_RECON_DAL>("caCrime");

        public caCrimeResponseModel_RECON_DAL all(int? skip, int? take, string filter)
        {
            return new caCrimeResponseModel_RECON_DAL { crimes = crimes.all(skip, take, filter).ToList() };
        }

        public caCrimeResponseModel_RECON_DAL byId(int id)
        {
            return new caCrimeResponseModel_RECON_DAL { crimes = crimes.byId(id).ToList() };
        }

        public caCrimeDataResponseModel_RECON_DAL insert(caCrimeInsertModel_RECON_DAL model)
        {
            return crimes.insert(model);
        }

        public caCrimeDataResponseModel_RECON_DAL update(caCrimeUpdateModel_RECON_DAL model)
        {
            return crimes.update(model);
        }
    }

    public class users_RECON_BL : catalog_RECON_BL<caUserResponseModel_RECON_DAL>
    {
        public users_RECON_BL() : base("caUser") { }

        public new caUserResponseModel_RECON_DAL byId(int id)
        {
            return base.byId(id).SingleOrDefault();
        }

        /// <summary>
        /// The password is stored as passwordHash (db/schema.sql) of a fresh salt and the password
        /// given, never as it came.
        /// </summary>
        public caUserResponseModel_RECON_DAL insert(caUserInsertModel_RECON_DAL model)
        {
            return database.query<caUserResponseModel_RECON_DAL>(
                "INSERT INTO caUser (name, username, idRol, salt, password) SELECT @name, @username, @idRol, salt, passwordHash(salt, @password) FROM (SELECT md5(random()::text) AS salt) s RETURNING *",
                model).Single();
        }

        public caUserResponseModel_RECON_DAL update(caUserUpdateModel_RECON_DAL model)
        {
            return database.update<caUserResponseModel_RECON_DAL>(table, model);
        }
    }
}
