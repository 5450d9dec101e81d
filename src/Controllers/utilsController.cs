/*
 * Provides two anonymous helper endpoints. One computes MD5 hashes of files posted as multipart
 * form data, and the other returns what AuthToken.GetTokenInfo reports about a token. Both wrap
 * their results in 200 response models and rethrow any exception unchanged.
 */
using System;
using System.Threading.Tasks;
using System.Web;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using System.Web.Http.Description;

using wsApi.Models.apiResponse;
using wsApi.Actions;
using wsApi.Filters;
using wsApi.Models.utils;
using wsApi.Libs;
using RECON_BL;
using System.Dynamic;

namespace wsApi.Controllers {
    [ApiExceptionHandlingFilter, apiGetCtrlActFilter]
    [RoutePrefix("api/utils")]
    public class utilsController : ApiController
    {
        [Route("hash/md5"), HttpPost, AllowAnonymous]
        public async Task<rootResponseModel<ExpandoObject>> hashMD5() {
            rootResponseModel<ExpandoObject> responseAction = null;
            try {
                // Requests that are not multipart are rejected before any content is read.
                if (!Request.Content.IsMimeMultipartContent()) {
                    throw new Exception("Medio no soportado");
                }

                // leer los archivos que vengan en el form
                var provider = await Request.Content.ReadAsMultipartAsync(new InMemoryMultipartFormDataStreamProvider());

                // The uploaded files go to the business layer, which returns the hash list sent
                // back as data.
                ExpandoObject hashList = await new files_RECON_BL().HASHmd5(provider.Files);

                responseAction = new apiResponseAction().make<ExpandoObject>(200, null, data: hashList);
            }
            catch (Exception) {
                // throw without an argument rethrows the original exception and keeps its stack
                // trace, so this catch does not alter the failure.
                throw;
            }

            return responseAction;
        }

        /// <summary>
        /// The token travels in the URL path. A request to token/info with no token arrives as null
        /// and is rejected below.
        /// </summary>
        [Route("token/info/{token?}"), HttpGet, AllowAnonymous]
        public async Task<rootResponseModel<ExpandoObject>> tokenInfo(string token = null) {
            rootResponseModel<ExpandoObject> responseAction = null;
            try {
                if (string.IsNullOrEmpty(token)) {
                    throw new Exception("Parámetros incorrectos");
                }

                var result = AuthToken.GetTokenInfo(token);
                
                // The result is returned as-is, even when the token is invalid. The isValid and
                // reason fields inside report that case.
                responseAction = new apiResponseAction().make<ExpandoObject>(200, null, data: result);
            }
            catch (Exception) {
                throw;
            }

            return responseAction;
        }
    }
}
