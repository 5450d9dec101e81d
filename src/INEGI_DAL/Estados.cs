using INEGI_DAL.Models;
using System.Collections.Generic;
using System.Linq;

namespace INEGI_DAL
{
    /// <summary>States (áreas geoestadísticas estatales, mgee).</summary>
    public class Estados
    {
        public IEnumerable<Dato> all()
        {
            return CatalogoGeoestadistico.consultar("mgee");
        }

        /// <summary>The state with this key, or null.</summary>
        public Dato cve(string cve_agee)
        {
            return CatalogoGeoestadistico.consultar("mgee/" + CatalogoGeoestadistico.clave(cve_agee)).FirstOrDefault();
        }

        /// <summary>The states whose name contains estado.</summary>
        public IEnumerable<Dato> nombre(string estado)
        {
            return CatalogoGeoestadistico.consultar("mgee/buscar/" + CatalogoGeoestadistico.clave(estado));
        }
    }
}
