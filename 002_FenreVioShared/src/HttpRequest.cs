/*
 * Presents an HttpWebRequest through IHttpRequest. Headers, Abort and the response calls go
 * straight to the wrapped request, and EndGetResponse wraps its result in HttpResponse. UserAgent
 * and AllowAutoRedirect return fixed values and ignore any value that is set.
 */
using System;
using System.Net;
using System.Threading.Tasks;

namespace FenreVio.Shared
{
    internal class HttpRequest : IHttpRequest
    {
        public HttpRequest(string url)
        {
            // The "as" cast gives null when the URL creates some other kind of WebRequest, and
            // every later member then fails on the null field.
            this.webRequestObj = WebRequest.Create(url) as HttpWebRequest;
        }

        public WebHeaderCollection Headers
        {
            get { return this.webRequestObj.Headers; }
        }

        public string UserAgent
        {
            get { return ""; }
            set { }
        }

        public bool AllowAutoRedirect
        {
            get { return true; }
            set { }
        }

        public void Abort()
        {
            try
            {
                // A WebException from aborting is swallowed, so Abort does not throw for that
                // case.
                this.webRequestObj.Abort();
            }
            catch (System.Net.WebException)
            {
            }
        }

        public IAsyncResult BeginGetResponse(AsyncCallback callback, object state)
        {
            return this.webRequestObj.BeginGetResponse(callback, state);
        }

        public Task<WebResponse> GetResponseAsync()
        {
            return this.webRequestObj.GetResponseAsync();
        }

        public IHttpResponse EndGetResponse(IAsyncResult asyncResult)
        {
            return new HttpResponse(this.webRequestObj.EndGetResponse(asyncResult) as HttpWebResponse);
        }

        private HttpWebRequest webRequestObj;
    }
}
