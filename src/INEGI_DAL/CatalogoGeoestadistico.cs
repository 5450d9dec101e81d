using INEGI_DAL.Models;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Text;

namespace INEGI_DAL
{
    /// <summary>
    /// Client of INEGI's geostatistical catalogue web service, whose base address is the INEGI_URL
    /// appSetting. Every answer carries its entries in "datos".
    /// </summary>
    static class CatalogoGeoestadistico
    {
        public static IEnumerable<Dato> consultar(string ruta)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                var respuesta = JObject.Parse(client.DownloadString(ConfigurationManager.AppSettings["INEGI_URL"].TrimEnd('/') + "/" + ruta));
                return respuesta["datos"].ToObject<List<Dato>>();
            }
        }

        public static string clave(string valor)
        {
            return Uri.EscapeDataString(valor);
        }
    }
}
