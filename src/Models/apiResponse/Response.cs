/*
 * Shapes the service's JSON envelope: an Api block with the request Guid, status code and message,
 * and response time, optionally paired with a typed Response payload.
 */
using Newtonsoft.Json;
using System;

namespace wsApi.Models.apiResponse
{
    public class apiResponseModel
    {
        public Guid Uid { get; set; }
        public statusApiResponseModel Status { get; set; }
        /// <summary>
        /// Date and Time are computed from the server's local clock at each read, so serialization
        /// stamps them with the current time.
        /// </summary>
        public string Date { get { return string.Format("{0:dd/MM/yyyy}", DateTime.Now); } }
        public string Time { get { return string.Format("{0:HH:mm:ss}", DateTime.Now); } }
        public string ResponseTime { get; set; }
    }
    public class statusApiResponseModel
    {
        public int Code { get; set; }
        public string Message { get; set; }
    }
    public class rootResponseModel
    {
        public apiResponseModel Api { get; set; }
    }
    public class rootResponseModel<T>  where T : class, new()
    {
        public apiResponseModel Api { get; set; }
        public T Response { get; set; }
    }
}
