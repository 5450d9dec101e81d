using INEGI_DAL.Models;
using System.Collections.Generic;

namespace INEGI_DAL
{
    /// <summary>Municipalities of a state (áreas geoestadísticas municipales, mgem).</summary>
    public class Municipios
    {
        public IEnumerable<Dato> all(string cve_agee)
        {
            return CatalogoGeoestadistico.consultar("mgem/" + CatalogoGeoestadistico.clave(cve_agee));
        }

        public IEnumerable<Dato> cve(string cve_agee, string cve_agem)
        {
            return CatalogoGeoestadistico.consultar("mgem/" + CatalogoGeoestadistico.clave(cve_agee) + "/" + CatalogoGeoestadistico.clave(cve_agem));
        }

        /// <summary>The state's municipalities whose name contains municipio.</summary>
        public IEnumerable<Dato> nombre(string cve_agee, string municipio)
        {
            return CatalogoGeoestadistico.consultar("mgem/buscar/" + CatalogoGeoestadistico.clave(municipio) + "/" + CatalogoGeoestadistico.clave(cve_agee));
        }
    }
}
