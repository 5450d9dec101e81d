using System;

namespace RECON_DAL.Entities
{
    /// <summary>One row of the request log (table tblLog).</summary>
    public class tblLog
    {
        public Guid uId { get; set; }
        public DateTime fIns { get; set; }
        public string controller { get; set; }
        public string action { get; set; }
        public string url { get; set; }
        public string requestType { get; set; }
        public string parametersGET { get; set; }
        public string parametersPOST { get; set; }
        public int? idUser { get; set; }
        public string bearerToken { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public string exception { get; set; }
        public string response { get; set; }
    }
}
