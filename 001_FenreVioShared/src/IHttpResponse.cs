using System.IO;
using System.Net;

namespace FenreVio.Shared
{
    /// <summary>
    /// The HTTP response members the ad client uses.
    /// </summary>
    internal interface IHttpResponse
    {
        HttpStatusCode StatusCode { get; }

        long ContentLength { get; }

        string ContentType { get; }

        Stream GetResponseStream();

        void Close();
    }
}
