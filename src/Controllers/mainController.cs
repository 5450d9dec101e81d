/*
 * Returns the contents of apiInfo.json from the application root as JSON to anonymous callers,
 * reading the file again on every request.
 */
using System.IO;
using System.Web;
using System.Web.Http;

using Newtonsoft.Json.Linq;
using wsApi.Filters;

namespace wsApi.Controllers {
    [ApiExceptionHandlingFilter, apiGetCtrlActFilter]
    public class mainController : ApiController
    {
        [HttpGet, AllowAnonymous]
        public IHttpActionResult info() {
            dynamic apiInfo = JToken.Parse(File.ReadAllText(HttpContext.Current.Request.MapPath("~/apiInfo.json")));
            return Ok(apiInfo);
        }
    }
}
