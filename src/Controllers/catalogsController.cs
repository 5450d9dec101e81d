/*
 * Serves lookups of states and municipalities from INEGI_DAL behind JWT authorization. Each action
 * checks its route values and throws when any is missing. It then wraps the data layer's result in
 * a 200 response model built by apiResponseAction. Municipality lookups are always scoped by the
 * state key cve_agee.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

using wsApi.Models.apiResponse;
using wsApi.Actions;
using INEGI_DAL.Models;
using wsApi.Filters;

namespace wsApi.Controllers {
    [ApiExceptionHandlingFilter, apiGetCtrlActFilter]
    [RoutePrefix("api/catalogs")]
    public class catalogsController : ApiController
    {
        #region catalogs municipios
        [Route("municipios/{cve_agee?}"), HttpGet, JWTAuthorizeFilter]
        public async Task<rootResponseModel<List<Dato>>> MunicipiosGetAll(string cve_agee = null) {
            // The route marks cve_agee optional, so a request to api/catalogs/municipios with no
            // key still reaches this action and is rejected here.
            if (string.IsNullOrEmpty(cve_agee)) {
                throw new Exception("Parámetros incorrectos");
            }

            // ToList turns the data layer's result into the List the response type declares.
            return new apiResponseAction().make<List<Dato>>(200, data: new INEGI_DAL.Municipios().all(cve_agee).ToList());
        }

        [Route("municipio/{cve_agee?}/{cve_agem?}"), HttpGet, JWTAuthorizeFilter]
        public async Task<rootResponseModel<List<Dato>>> MunicipiosGetSingle(string cve_agee = null, string cve_agem =null) {
            if (string.IsNullOrEmpty(cve_agee) || string.IsNullOrEmpty(cve_agem)) {
                throw new Exception("Parámetros incorrectos");
            }

            return new apiResponseAction().make<List<Dato>>(200, data: new INEGI_DAL.Municipios().cve(cve_agee, cve_agem).ToList());
        }

        /// <summary>
        /// Here only municipio is optional in the template, yet the check below requires both
        /// values.
        /// </summary>
        [Route("municipio/buscar/{cve_agee}/{municipio?}"), HttpGet, JWTAuthorizeFilter]
        public async Task<rootResponseModel<List<Dato>>> MunicipiosFind(string cve_agee = null, string municipio = null) {
            if (string.IsNullOrEmpty(cve_agee) || string.IsNullOrEmpty(municipio)) {
                throw new Exception("Parámetros incorrectos");
            }

            return new apiResponseAction().make<List<Dato>>(200, data: new INEGI_DAL.Municipios().nombre(cve_agee, municipio).ToList());
        }
        #endregion

        #region catalogs estados
        [Route("estados"), HttpGet, JWTAuthorizeFilter]
        public async Task<rootResponseModel<List<Dato>>> EstadosGetAll() {
            // Needs no parameters and returns every state the data layer yields.
            return new apiResponseAction().make<List<Dato>>(200, data: new INEGI_DAL.Estados().all().ToList());
        }

        /// <summary>
        /// Unlike the municipality single lookup, this action returns one Dato rather than a list.
        /// </summary>
        [Route("estado/{cve_agee?}"), HttpGet, JWTAuthorizeFilter]
        public async Task<rootResponseModel<Dato>> EstadosGetSingle(string cve_agee = null) {
            if (string.IsNullOrEmpty(cve_agee)) {
                throw new Exception("Parámetros incorrectos");
            }

            return new apiResponseAction().make<INEGI_DAL.Models.Dato>(200, data: new INEGI_DAL.Estados().cve(cve_agee));
        }

        /// <summary>
        /// Searches states by name text, while the single lookup above takes the state key.
        /// </summary>
        [Route("estado/buscar/{estado?}"), HttpGet, JWTAuthorizeFilter]
        public async Task<rootResponseModel<List<Dato>>> EstadosFind(string estado = null) {
            if (string.IsNullOrEmpty(estado)) {
                throw new Exception("Parámetros incorrectos");
            }

            return new apiResponseAction().make<List<Dato>>(200, data: new INEGI_DAL.Estados().nombre(estado).ToList());
        }
        #endregion
    }
}
