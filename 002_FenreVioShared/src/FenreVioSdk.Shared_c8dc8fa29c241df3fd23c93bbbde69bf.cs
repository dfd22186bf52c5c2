/*
 * Declares the response side of the HTTP contract: status, length, content type, body stream and
 * Close.
 */
using System.Net;

namespace FenreVio.Shared
{
    /// <summary>
    /// The IHttpResponse interface contract</summary>
    internal interface IHttpResponse
    {
        HttpStatusCode StatusCode { get; }
        long ContentLength { get; }
        string ContentType { get; }
        System.IO.Stream GetResponseStream();
        void Close();
    }
}
