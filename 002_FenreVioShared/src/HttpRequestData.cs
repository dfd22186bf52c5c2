/*
 * Carries a request's URL and headers. ToString writes "URL: " and the URL, then one indented
 * "name: value" line for each header.
 */
using System.Net;
using System.Text;

namespace FenreVio.Shared
{
    internal class HttpRequestData
    {
        public HttpRequestData(string url)
        {
            Url = url;
            Headers = new WebHeaderCollection();
        }

        public HttpRequestData(HttpRequestData requestData)
        {
            this.Url = requestData.Url;
            // The copy shares the same header collection instance as the source, so a header added
            // through either object shows up in both.
            this.Headers = requestData.Headers;
        }

        public string Url { get; private set; }

        public WebHeaderCollection Headers { get; private set; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("URL: ");
            sb.AppendLine(Url);

            foreach (string headerName in this.Headers)
            {
                sb.AppendLine("  " + headerName + ": " + this.Headers[headerName]);
            }

            return sb.ToString();
        }
    }
}
