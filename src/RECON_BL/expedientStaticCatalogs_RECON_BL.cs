using RECON_DAL.Models;
using System.Collections.Generic;

namespace RECON_BL
{
    /// <summary>
    /// The static expedient catalogues, one table each: every entry, or the entries with an id.
    /// </summary>
    public class expedientStaticCatalogs_RECON_BL
    {
        static IEnumerable<T> all<T>(string table) where T : new()
        {
            return new catalog_RECON_BL<T>(table).all(null, null, null);
        }

        static IEnumerable<T> byId<T>(string table, int id) where T : new()
        {
            return new catalog_RECON_BL<T>(table).byId(id);
        }

        public IEnumerable<caExpedientStatusResponseModel_RECON_DAL> caExpedientStatus { get { return all<caExpedientStatusResponseModel_RECON_DAL>("caExpedientStatus"); } }
        public IEnumerable<caExpedientStatusResponseModel_RECON_DAL> caExpedientStatusById(int id) { return byId<caExpedientStatusResponseModel_RECON_DAL>("caExpedientStatus", id); }

        public IEnumerable<caExpedientJudgementResponseModel_RECON_DAL> caExpedientJudgement { get { return all<caExpedientJudgementResponseModel_RECON_DAL>("caExpedientJudgement"); } }
        public IEnumerable<caExpedientJudgementResponseModel_RECON_DAL> caExpedientJudgementById(int id) { return byId<caExpedientJudgementResponseModel_RECON_DAL>("caExpedientJudgement", id); }

        public IEnumerable<caExpedientQualityResponseModel_RECON_DAL> caExpedientQuality { get { return all<caExpedientQualityResponseModel_RECON_DAL>("caExpedientQuality"); } }
        public IEnumerable<caExpedientQualityResponseModel_RECON_DAL> caExpedientQualityById(int id) { return byId<caExpedientQualityResponseModel_RECON_DAL>("caExpedientQuality", id); }

        public IEnumerable<caExpedientJurisdictionResponseModel_RECON_DAL> caExpedientJurisdiction { get { return all<caExpedientJurisdictionResponseModel_RECON_DAL>("caExpedientJurisdiction"); } }
        public IEnumerable<caExpedientJurisdictionResponseModel_RECON_DAL> caExpedientJurisdictionById(int id) { return byId<caExpedientJurisdictionResponseModel_RECON_DAL>("caExpedientJurisdiction", id); }

        public IEnumerable<caExpedientConfModRevResponseModel_RECON_DAL> caExpedientConfModRev { get { return all<caExpedientConfModRevResponseModel_RECON_DAL>("caExpedientConfModRev"); } }
        public IEnumerable<caExpedientConfModRevResponseModel_RECON_DAL> caExpedientConfModRevById(int id) { return byId<caExpedientConfModRevResponseModel_RECON_DAL>("caExpedientConfModRev", id); }

        public IEnumerable<caExpedientResolutionResponseModel_RECON_DAL> caExpedientResolution { get { return all<caExpedientResolutionResponseModel_RECON_DAL>("caExpedientResolution"); } }
        public IEnumerable<caExpedientResolutionResponseModel_RECON_DAL> caExpedientResolutionById(int id) { return byId<caExpedientResolutionResponseModel_RECON_DAL>("caExpedientResolution", id); }

        public IEnumerable<caExpedientGenderResponseModel_RECON_DAL> caExpedientGender { get { return all<caExpedientGenderResponseModel_RECON_DAL>("caExpedientGender"); } }
        public IEnumerable<caExpedientGenderResponseModel_RECON_DAL> caExpedientGenderById(int id) { return byId<caExpedientGenderResponseModel_RECON_DAL>("caExpedientGender", id); }
    }
}
