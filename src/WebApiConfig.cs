/*
 * Configures Web API at startup, called through GlobalConfiguration.Configure in
 * Application_Start.
 */
using Newtonsoft.Json;
using System.Net.Http.Headers;
using System.Web.Http;
using System.Web.Http.Cors;

namespace wsApi
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // CORS is enabled for every origin, header and method.
            config.EnableCors(new EnableCorsAttribute("*", "*", "*"));
            // Web API configuration and services
            config.MapHttpAttributeRoutes();
            // Ignoring reference loops lets objects with back-references serialize instead of
            // failing.
            config.Formatters.JsonFormatter.SerializerSettings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;

            // Agrega el formato json a las respuestas de la API
            config.Formatters.JsonFormatter.SupportedMediaTypes.Add(new MediaTypeHeaderValue("text/html"));

            // With these defaults, a request to the root goes to main/info, and main alone goes to
            // its info action.
            config.Routes.MapHttpRoute(
                name: "DefaultInfo",
                routeTemplate: "{controller}/{action}",
                defaults: new { controller = "main", action = "info" }
            );
        }
    }
}
