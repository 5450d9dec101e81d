namespace INEGI_DAL.Models
{
    /// <summary>
    /// A state or municipality as INEGI's geostatistical catalogue gives it: its geostatistical
    /// key, the state key, the municipality key (municipalities only) and the name.
    /// </summary>
    public class Dato
    {
        public string cvegeo { get; set; }
        public string cve_agee { get; set; }
        public string cve_agem { get; set; }
        public string nomgeo { get; set; }
    }
}
