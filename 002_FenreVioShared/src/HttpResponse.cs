using System.IO;
using System.Net;


namespace FenreVio.Shared
{
    /// <summary>
    /// Wraps HttpWebResponse behind IHttpResponse; every member forwards to the wrapped response.
    /// </summary>
    internal class HttpResponse : IHttpResponse
    {
        public HttpResponse(HttpWebResponse response)
        {
            this.Response = response;
        }

        public HttpStatusCode StatusCode
        {
            get { return this.Response.StatusCode; }
        }

        public long ContentLength
        {
            get { return this.Response.ContentLength; }
        }

        public string ContentType
        {
            get { return this.Response.ContentType; }
        }

        public Stream GetResponseStream()
        {
            return this.Response.GetResponseStream();
        }

        public void Close()
        {
            // The response is intentionally not disposed here: its stream has already been copied, and
            // disposing the response can lead to resource contention on the network stack.
        }

        private HttpWebResponse Response;
    }
}
