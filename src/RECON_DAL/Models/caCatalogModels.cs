using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace RECON_DAL.Models
{
    /// <summary>
    /// A row of a catalogue table: its id and its name. The catalogues below add their own fields
    /// to these.
    /// </summary>
    public class caCatalogResponseModel_RECON_DAL
    {
        public int id { get; set; }
        public string name { get; set; }
    }
    public class caCatalogInsertModel_RECON_DAL
    {
        [Required, StringLength(150)]
        public string name { get; set; }
    }
    public class caCatalogUpdateModel_RECON_DAL : caCatalogInsertModel_RECON_DAL
    {
        [Required]
        public int? id { get; set; }
    }

    public class caRoomResponseModel_RECON_DAL : caCatalogResponseModel_RECON_DAL { }
    public class caRoomInsertModel_RECON_DAL : caCatalogInsertModel_RECON_DAL { }
    public class caRoomUpdateModel_RECON_DAL : caCatalogUpdateModel_RECON_DAL { }

    public class caFreedomResponseModel_RECON_DAL : caCatalogResponseModel_RECON_DAL { }
    public class caFreedomInsertModel_RECON_DAL : caCatalogInsertModel_RECON_DAL { }
    public class caFreedomUpdateModel_RECON_DAL : caCatalogUpdateModel_RECON_DAL { }

    public class caCourtResponseModel_RECON_DAL : caCatalogResponseModel_RECON_DAL { }
    public class caCourtInsertModel_RECON_DAL : caCatalogInsertModel_RECON_DAL { }
    public class caCourtUpdateModel_RECON_DAL : caCatalogUpdateModel_RECON_DAL { }

    public class caRolResponseModel_RECON_DAL : caCatalogResponseModel_RECON_DAL { }

    /// <summary>The crimes that a list or a look-up by id found.</summary>
    public class caCrimeResponseModel_RECON_DAL
    {
        public List<caCrimeDataResponseModel_RECON_DAL> crimes { get; set; }
    }
    public class caCrimeDataResponseModel_RECON_DAL : caCatalogResponseModel_RECON_DAL { }
    public class caCrimeInsertModel_RECON_DAL : caCatalogInsertModel_RECON_DAL { }
    public class caCrimeUpdateModel_RECON_DAL : caCatalogUpdateModel_RECON_DAL { }

    /// <summary>A user as answered: its password is never read back.</summary>
    public class caUserResponseModel_RECON_DAL : caCatalogResponseModel_RECON_DAL
    {
        public string username { get; set; }
        public int idRol { get; set; }
    }
    public class caUserInsertModel_RECON_DAL : caCatalogInsertModel_RECON_DAL
    {
        [Required, StringLength(50, MinimumLength = 4)]
        public string username { get; set; }
        [Required, StringLength(50, MinimumLength = 6)]
        public string password { get; set; }
        [Required]
        public int? idRol { get; set; }
    }
    public class caUserUpdateModel_RECON_DAL : caCatalogUpdateModel_RECON_DAL
    {
        [Required, StringLength(50, MinimumLength = 4)]
        public string username { get; set; }
        [Required]
        public int? idRol { get; set; }
    }

    public class caPersonResponseModel_RECON_DAL : caCatalogResponseModel_RECON_DAL
    {
        public string firstSurname { get; set; }
        public string secondSurname { get; set; }
    }
    public class caPersonInsertModel_RECON_DAL : caCatalogInsertModel_RECON_DAL
    {
        [Required, StringLength(100)]
        public string firstSurname { get; set; }
        [StringLength(100)]
        public string secondSurname { get; set; }
    }
    public class caPersonUpdateModel_RECON_DAL : caPersonInsertModel_RECON_DAL
    {
        [Required]
        public int? id { get; set; }
    }
}
