/*
 * Declares an HTTP request contract with both the Begin/End asynchronous pattern and a Task-based
 * GetResponseAsync; EndGetResponse returns the contract's IHttpResponse, while GetResponseAsync
 * returns a WebResponse.
 */
using System;
using System.Net;
using System.Threading.Tasks;

namespace FenreVio.Shared
{
    /// <summary>
    /// The IHttpRequest interface contract</summary>
    internal interface IHttpRequest
    {
        string UserAgent { get; set; }
        WebHeaderCollection Headers { get; }
        bool AllowAutoRedirect { get; set; }
        void Abort();
        IAsyncResult BeginGetResponse(AsyncCallback callback, object state);
        IHttpResponse EndGetResponse(IAsyncResult asyncResult);
        Task<WebResponse> GetResponseAsync();
    }
}
