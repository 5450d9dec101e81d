/*
 * Serves seven expedient catalogs from expedientStaticCatalogs_RECON_BL behind JWT authorization,
 * each on its own GET route. Every action follows one pattern. Without the optional id it returns
 * the whole catalog, and with an id it returns the by-id lookup, in both cases as a list inside a
 * 200 response model. A new business-layer object is created for each request.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

using wsApi.Models.apiResponse;
using wsApi.Actions;
using RECON_DAL.Models;
using wsApi.Filters;
using RECON_BL;

namespace wsApi.Controllers {
    [ApiExceptionHandlingFilter, apiGetCtrlActFilter]
    [RoutePrefix("api/expedientCatalogs")]
    public class expedientStaticCatalogsController : ApiController
    {
        /// <summary>
        /// id is not part of the route template, so it comes from the query string. For example,
        /// api/expedientCatalogs/status?id=3 calls caExpedientStatusById(3), and
        /// api/expedientCatalogs/status returns the full caExpedientStatus list.
        /// </summary>
        [Route("status"), HttpGet, JWTAuthorizeFilter]
        public async Task<rootResponseModel<List<caExpedientStatusResponseModel_RECON_DAL>>> status(int? id = null) {
            // Both branches end in ToList, so clients get the same list shape whether or not id is
            // given.
            return new apiResponseAction().make<List<caExpedientStatusResponseModel_RECON_DAL>>(200, data: id == null 
                ? new expedientStaticCatalogs_RECON_BL().caExpedientStatus.ToList()
                : new expedientStaticCatalogs_RECON_BL().caExpedientStatusById(id.Value).ToList()
            );
        }

        /// <summary>
        /// Follows the same id rule as status, using the judgement catalog and its by-id lookup.
        /// </summary>
        [Route("judgement"), HttpGet, JWTAuthorizeFilter]
        public async Task<rootResponseModel<List<caExpedientJudgementResponseModel_RECON_DAL>>> judgement(int? id = null) {
            return new apiResponseAction().make<List<caExpedientJudgementResponseModel_RECON_DAL>>(200, data: id == null
                ? new expedientStaticCatalogs_RECON_BL().caExpedientJudgement.ToList()
                : new expedientStaticCatalogs_RECON_BL().caExpedientJudgementById(id.Value).ToList()
            );
        }

        /// <summary>
        /// Same pattern, applied to the quality catalog.
        /// </summary>
        [Route("quality"), HttpGet, JWTAuthorizeFilter]
        public async Task<rootResponseModel<List<caExpedientQualityResponseModel_RECON_DAL>>> quality(int? id = null) {
            return new apiResponseAction().make<List<caExpedientQualityResponseModel_RECON_DAL>>(200, data: id == null
                ? new expedientStaticCatalogs_RECON_BL().caExpedientQuality.ToList()
                : new expedientStaticCatalogs_RECON_BL().caExpedientQualityById(id.Value).ToList()
            );
        }

        /// <summary>
        /// The route text juristidction is the URL clients call, so renaming it changes the
        /// endpoint, even though the catalog it reads is caExpedientJurisdiction.
        /// </summary>
        [Route("juristidction"), HttpGet, JWTAuthorizeFilter]
        public async Task<rootResponseModel<List<caExpedientJurisdictionResponseModel_RECON_DAL>>> juristidction(int? id = null) {
            return new apiResponseAction().make<List<caExpedientJurisdictionResponseModel_RECON_DAL>>(200, data: id == null
                ? new expedientStaticCatalogs_RECON_BL().caExpedientJurisdiction.ToList()
                : new expedientStaticCatalogs_RECON_BL().caExpedientJurisdictionById(id.Value).ToList()
            );
        }

        /// <summary>
        /// Same pattern, applied to the confModRev catalog.
        /// </summary>
        [Route("confModRev"), HttpGet, JWTAuthorizeFilter]
        public async Task<rootResponseModel<List<caExpedientConfModRevResponseModel_RECON_DAL>>> confModRev(int? id = null) {
            return new apiResponseAction().make<List<caExpedientConfModRevResponseModel_RECON_DAL>>(200, data: id == null
                ? new expedientStaticCatalogs_RECON_BL().caExpedientConfModRev.ToList()
                : new expedientStaticCatalogs_RECON_BL().caExpedientConfModRevById(id.Value).ToList()
            );
        }

        /// <summary>
        /// Same pattern, applied to the resolution catalog.
        /// </summary>
        [Route("resolution"), HttpGet, JWTAuthorizeFilter]
        public async Task<rootResponseModel<List<caExpedientResolutionResponseModel_RECON_DAL>>> resolution(int? id = null) {
            return new apiResponseAction().make<List<caExpedientResolutionResponseModel_RECON_DAL>>(200, data: id == null
                ? new expedientStaticCatalogs_RECON_BL().caExpedientResolution.ToList()
                : new expedientStaticCatalogs_RECON_BL().caExpedientResolutionById(id.Value).ToList()
            );
        }

        /// <summary>
        /// Same pattern, applied to the gender catalog.
        /// </summary>
        [Route("gender"), HttpGet, JWTAuthorizeFilter]
        public async Task<rootResponseModel<List<caExpedientGenderResponseModel_RECON_DAL>>> gender(int? id = null) {
            return new apiResponseAction().make<List<caExpedientGenderResponseModel_RECON_DAL>>(200, data: id == null
                ? new expedientStaticCatalogs_RECON_BL().caExpedientGender.ToList()
                : new expedientStaticCatalogs_RECON_BL().caExpedientGenderById(id.Value).ToList()
            );
        }
    }
}
