using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;

namespace wsApi.Models.utils
{
    /// <summary>
    /// Keeps every part of a multipart form in memory; Files are the parts that carry a file name.
    /// </summary>
    public class InMemoryMultipartFormDataStreamProvider : MultipartStreamProvider
    {
        public List<HttpContent> Files
        {
            get { return Contents.Where(content => content.Headers.ContentDisposition != null && !string.IsNullOrEmpty(content.Headers.ContentDisposition.FileName)).ToList(); }
        }

        public override Stream GetStream(HttpContent parent, HttpContentHeaders headers)
        {
            return new MemoryStream();
        }
    }
}
