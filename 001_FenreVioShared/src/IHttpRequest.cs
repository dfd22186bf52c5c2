using System;
using System.Net;
using System.Threading.Tasks;

namespace FenreVio.Shared
{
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
