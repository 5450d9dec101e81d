using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace RECON_BL
{
    public class files_RECON_BL
    {
        /// <summary>
        /// The MD5 of each file's bytes as lowercase hex, keyed by the file's name.
        /// </summary>
        public async Task<ExpandoObject> HASHmd5(IEnumerable<HttpContent> files)
        {
            IDictionary<string, object> hashList = new ExpandoObject();
            using (var md5 = MD5.Create())
            {
                foreach (var file in files)
                {
                    var bytes = await file.ReadAsByteArrayAsync();
                    hashList[file.Headers.ContentDisposition.FileName.Trim('"')] = BitConverter.ToString(md5.ComputeHash(bytes)).Replace("-", "").ToLowerInvariant();
                }
            }
            return (ExpandoObject)hashList;
        }
    }
}
