/*
 * Fetches a URL's whole response body into a MemoryStream and turns such a stream back into a byte
 * array.
 */
using System.IO;
using System.Net;

namespace PortalAPI.Utilities
{
    public static class Util
    {
        /// <summary>
        /// Downloads the URL's bytes.
        /// </summary>
        public static MemoryStream GetMemoryStream(string url)
        {
            using (WebClient webClient = new WebClient())
            {
                return new MemoryStream(webClient.DownloadData(url));
            }
        }

        public static byte[] MemoryStreamToByteArray(MemoryStream ms)
        {
            // ToArray copies the stream's whole contents whatever its Position.
            return ms.ToArray();
        }
    }
}
