/*
 * Finds the controller and action names of the current request for the log, as a two-element
 * array. A value saved in the session by apiGetCtrlActFilter is used first. Otherwise the names
 * come from the route table's match for the request.
 */
using System;
using System.Web;
using System.Web.Routing;

namespace wsApi.Libs
{
    public class ControllerAndActionRequest
    {
        public static string[] get(HttpContext context)
        {
            string[] data = new string[] { "desconocido", "desconocido" };
            try
            {

                // Intentar recuperar controlador y acción desde la sesión
                if (context.Session["apiGetCtrlAct"] != null)
                {
                    data = (string[])context.Session["apiGetCtrlAct"];
                }
                else
                {
                    // Verifica si la solicitud está aún en la canalización de IIS
                    RouteData route = RouteTable.Routes.GetRouteData(new HttpContextWrapper(context));
                    string controller = null;
                    string action = null;

                    // A name that is empty or null is reported as desconocido. With no matching
                    // route, or if anything here throws, both names stay desconocido.
                    if (route != null && route.Values.ContainsKey("controller"))
                    {
                        controller = route.Values["controller"] != null ? (route.Values["controller"]).ToString() : null;
                        action = route.Values["action"] != null ? (route.Values["action"]).ToString() : null;
                        data = new string[] { (!string.IsNullOrEmpty(controller) ? controller : "desconocido"), (!string.IsNullOrEmpty(action) ? action : "desconocido") };
                    }
                }

            }
            catch (Exception ex)
            {
                // No hace falta hacer nada
            }
            return data;     
        }    
    }
}
