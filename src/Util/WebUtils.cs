/*
 * Sends one form-encoded POST and returns the reply body as a string. Parameters whose value is
 * null or empty are dropped, the rest are URL-encoded as UTF-8, and a gzip-encoded reply is
 * decompressed before it is read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

namespace Lorlarix.Api.Util
{
    /// <summary>
    /// Posts the parameters as a UTF-8 form and reads the reply as UTF-8 text; a status outside
    /// 2xx throws a WebException.
    /// </summary>
    public class WebUtils
    {
        public string DoPost(string url, IDictionary<String, Object> parameters)
        {
            byte[] data = Encoding.UTF8.GetBytes(BuildQuery(parameters));
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "POST";
            req.ContentType = "application/x-www-form-urlencoded;charset=utf-8";
            // ContentLength is the byte count of the UTF-8 body, not its character count, so
            // non-ASCII values keep the length right.
            req.ContentLength = data.Length;
            using(Stream reqStream = req.GetRequestStream())
            {
                reqStream.Write(data, 0, data.Length);
            }
            using(HttpWebResponse rsp = (HttpWebResponse)req.GetResponse())
            {
                Stream stream = rsp.GetResponseStream();
                // The header is compared with CONTENT_ENCODING_GZIP ignoring case; any other
                // encoding is read as it arrives.
                if(Constants.CONTENT_ENCODING_GZIP.Equals(rsp.ContentEncoding, StringComparison.OrdinalIgnoreCase))
                {
                    stream = new GZipStream(stream, CompressionMode.Decompress);
                }
                using(StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        private static string BuildQuery(IDictionary<String, Object> parameters)
        {
            // Only values are URL-encoded, keys are not; Convert.ToString turns null into an empty
            // string, so null values are filtered out before ToString is called.
            return string.Join("&", parameters
                .Where(p => !string.IsNullOrEmpty(Convert.ToString(p.Value)))
                .Select(p => p.Key + "=" + HttpUtility.UrlEncode(p.Value.ToString(), Encoding.UTF8)));
        }
    }
}
