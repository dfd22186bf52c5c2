using System;
using System.Net;
using System.Reflection;
using System.Text;
using Windows.ApplicationModel.Core;
using Windows.UI.Core;

namespace FenreVio.Shared
{
    /// <summary>
    /// This abstract class provides a basic implementation for web requests in a Windows Store
    /// platform-specific environment. Each platform-specific subclass should provide
    /// specializations of the abstract methods as needed in order to build and issue a web request. Once
    /// complete the callback will be executed if provided / not cancelled,
    /// and the client may inspect the response property to obtain the data provided in the response, 
    /// including the HTTP response status code, the response header, and the response buffer's data.
    /// 
    /// Data for the request is provided at construct time in the form of a HttpRequestData object.
    /// </summary>
	internal abstract class AbstractWebRequestWrapper : IWebRequestWrapper
	{
        private const string UserAgentStart = "Windows Ad Client/";
        private const string UserAgentCustomInfoOs = "Windows";
        private const string UserAgentCustomInfoStart = " (";
        private const char UserAgentCustomInfoEnd = ')';

        /// <summary>
        /// Size of each chunk read from the response stream; every read reuses the same readBuffer.
        /// </summary>
        protected const int READ_BUFFER_SIZE = 4096;

        /// <summary>
        /// Built once on first use and shared by every wrapper; an empty result is rebuilt on the
        /// next call.
        /// </summary>
        private static string cachedUserAgent = null;
        protected bool webRequestsCompleted = false;
        protected WebRequestState currentRequestState = null;
        protected bool isCancelled = false;
        protected HttpRequestData httpRequestData = null;
        protected HttpResponseData httpResponseData = null;
        protected bool allowAutoRedirect = false;

        protected byte[] readBuffer = new byte[READ_BUFFER_SIZE];
        /// <summary>
        /// Guards the cancel flag, the current request state, the callback and the completed flag,
        /// which are touched from the caller and from task continuations.
        /// </summary>
        protected readonly object lockObj = new object();
        private WebRequestCompleteCallback requestCompleteCallback = null;

        /// <summary>
        /// Throws ArgumentException when the data is null or has no URL, so every later step can
        /// rely on a non-empty Url.
        /// </summary>
        protected AbstractWebRequestWrapper(HttpRequestData httpRequestData, bool allowAutoRedirect)
        {
            if (httpRequestData == null || String.IsNullOrEmpty(httpRequestData.Url))
            {
                throw new ArgumentException(ExceptionMessages.RequestDataHasNullDataItem);
            }
            this.allowAutoRedirect = allowAutoRedirect;
            // We don't want shared references to the headers tossing around the request logic.
            this.httpRequestData = new HttpRequestData(httpRequestData);
        }

        public void SendAsyncRequest(WebRequestCompleteCallback webRequestCompleteCallback)
        {
            if (webRequestCompleteCallback == null)
            {
                throw new ArgumentNullException ("webRequestCompleteCallback");
            }

            // Once cancelled, the callback is never stored, so a cancelled wrapper can still start
            // a request but will not report to the caller.
            lock (lockObj)
            {
                if (!isCancelled)
                {
                    this.requestCompleteCallback = webRequestCompleteCallback;
                }
            }

            StartNextWebRequest();
        }

        /// <summary>
        /// Cancels inflight requests, and prevents a callback from being provides.
        /// </summary>
        public void Cancel()
        {
            // The request is captured under the lock but aborted outside it, so Abort never runs
            // while lockObj is held.
            IHttpRequest cancelRequest = null;

            lock (lockObj)
            {
                // A second Cancel does nothing, because the flag is only ever set here and never
                // cleared.
                if (!this.isCancelled)
                {
                    this.isCancelled = true;

                    if (this.currentRequestState != null)
                    {
                        cancelRequest = this.currentRequestState.Request;
                        this.currentRequestState.Cleanup();
                        this.currentRequestState = null;
                    }

                    requestCompleteCallback = null;
                }            
            }

            // if there's an active request, abort it.
            if (cancelRequest != null)
            {
                cancelRequest.Abort();
            }
        }

        /// <summary>
        /// Provides the current request's response if available.
        /// </summary>
        public HttpResponseData Response
        {
            // Returns null until NotifyResults has marked the work completed, so callers never see
            // a response that is still being filled.
            get { lock (lockObj) { return webRequestsCompleted ? httpResponseData : null; } }
        }

        /// <summary>
        /// Creates a platform specific http request, assigning the specified URL
        /// </summary>
        /// <param name="url">URL that the request should target.</param>
        /// <returns></returns>
        protected virtual IHttpRequest CreateHttpRequest(string url)
        {
            return new HttpRequest(url);
        }

        /// <summary>
        /// Constructs a platform specific response from the passed exception object
        /// </summary>
        /// <param name="exception">Exception that for some reason contains an http response</param>
        /// <returns></returns>
        protected virtual IHttpResponse GetResponseFromException(WebException exception)
        {
            // The cast assumes the exception carries an HttpWebResponse; any other response type
            // makes the cast throw.
            return new HttpResponse((HttpWebResponse)exception.Response);
        }

        /// <summary>
        /// Processes the result of the current request in the failed state
        /// </summary>
        protected void ProcessCurrentRequestFailure()
        {
            // A failure reports a response with its buffer cleared, so partial data read before
            // the error is not handed to the callback.
            httpResponseData.ClearResponseBuffer();
            NotifyResults();
        }

        /// <summary>
        /// Marks the requests as completed and notifies the client if not cancelled
        /// </summary>
        protected void NotifyResults()
        {
            // The callback is copied under the lock and invoked after releasing it, so client code
            // that calls Cancel or Response from the callback cannot block on lockObj.
            WebRequestCompleteCallback completeCallback = null;

            // Cleanup the current request data
            lock (lockObj)
            {
                if (!isCancelled)
                {
                    completeCallback = requestCompleteCallback;
                }

                // reset current request state.
                if (currentRequestState != null)
                {
                    currentRequestState.Cleanup();
                    currentRequestState = null;
                }
                // Set even when cancelled, so Response becomes readable after any finished
                // request.
                webRequestsCompleted = true;
            }

            // Hand the result to the client's callback
            if (completeCallback != null)
            {
                completeCallback(this);
            }
        }

        /// <summary>
        /// Processes the result of the current request in the complete state
        /// </summary>
        protected void ProcessCurrentRequestComplete()
        {
            NotifyResults();
        }

        /// <summary>
        /// Helper function to set the current response's exception. Handles the task of
        /// instantiating the current response if it hasn't been done yet.
        /// </summary>
        /// <param name="ex">The Exception object that corresponds to the response's InnerException property.</param>
        protected void SetCurrentResponseException(Exception ex)
        {
            // The HTTP response exception indicates whether the request has failed for some reason.
            if (this.httpResponseData == null)
            {
                 // A response may not exist yet if failure happens before StartNextWebRequest
                 // creates one.
                 httpResponseData = new HttpResponseData(ex);
            }
            else
            {
                httpResponseData.InnerException = ex;
            }
        }

        internal static string GetUserAgentString()
        {
            // Not locked: two threads may both build the string, but they produce the same value.
            if (string.IsNullOrEmpty(cachedUserAgent))
            {
                // Define Ad Client user agent string
                var uA = new StringBuilder(UserAgentStart, 90);
                var fileVersion = typeof(AbstractWebRequestWrapper).GetTypeInfo().Assembly.GetCustomAttribute<AssemblyFileVersionAttribute>();
                uA.Append(fileVersion != null ? fileVersion.Version : "0.0.0.0");

                uA.Append(UserAgentCustomInfoStart);
                uA.Append (UserAgentCustomInfoOs);
                // The runtime type segment is added only when present, for example "(Windows; X)"
                // against "(Windows)".
                if (!string.IsNullOrEmpty(ManifestCapabilities.RuntimeType))
                {
                    uA.Append("; ").Append(ManifestCapabilities.RuntimeType);
                }   
                     
                uA.Append (UserAgentCustomInfoEnd);

                cachedUserAgent = uA.ToString();
            }
            return cachedUserAgent;
        }

        protected abstract bool StartNextWebRequest();
    }
}
