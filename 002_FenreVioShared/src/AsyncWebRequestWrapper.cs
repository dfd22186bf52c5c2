using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace FenreVio.Shared
{
    /// <summary>
    /// This class provides a basic implementation of platform specific requests using task-based
    /// asynchronous operations. Once complete the callback will be executed if 
    /// provided / not cancelled, and the client may inspect the response property to obtain the data 
    /// provided in the response, including the HTTP response status code, the response header, 
    /// and the response buffer's data.
    /// 
    /// Data for the request is provided at construct time in the form of a HttpRequestData object.
    /// </summary>
    internal class AsyncWebRequestWrapper : AbstractWebRequestWrapper
	{
        /// <summary>
        /// Constructs a web request wrapper for the given request data, following redirects.
        /// </summary>
        /// <param name="httpRequestData">The data describing the HTTP request to be sent.</param>
		public AsyncWebRequestWrapper(HttpRequestData httpRequestData): this (httpRequestData, true)
        {
        }
 
        /// <summary>
        /// Constructs a web request wrapper for the given request data.
        /// </summary>
        /// <param name="httpRequestData">The data describing the HTTP request to be sent.</param>
        /// <param name="allowAutoRedirect">Whether the request should follow redirects.</param>
		public AsyncWebRequestWrapper(HttpRequestData httpRequestData, bool allowAutoRedirect): base(httpRequestData, allowAutoRedirect)
        {
        }

        /// <summary>
        /// Begins a request asynchronously.
        /// </summary>
        protected override bool StartNextWebRequest ()
        {
            string url = null;
            WebHeaderCollection requestHeaders = null;
            IHttpRequest webRequest = null;
            bool requestStarted = false;

            lock (lockObj)
            {
                // A cancelled wrapper leaves url null, so no request is created and false is
                // returned.
                if (!this.isCancelled)
                {
                    if (this.currentRequestState != null)
                    {
                        this.currentRequestState.Cleanup();
                    }

                    this.currentRequestState = new WebRequestState();
                    // Each attempt starts with a fresh response object, discarding any earlier
                    // result.
                    this.httpResponseData = new HttpResponseData();

                    url = httpRequestData.Url;
                    requestHeaders = httpRequestData.Headers;                    
                }
            }

            // if we're not cancelled, start the request
            if (url != null)
            {
                try
                {
                    webRequest = CreateHttpRequest(url);
                }
                catch (NotSupportedException ex)
                {
                    throw new WebRequestException(ex);
                }
                catch (System.Security.SecurityException ex)
                {
                    throw new WebRequestException(ex);
                }

                if (webRequest == null)
                {
                    // there is no supported host on this platform
                    throw new WebRequestException(null);
                }

                webRequest.UserAgent = AbstractWebRequestWrapper.GetUserAgentString();

                webRequest.AllowAutoRedirect = allowAutoRedirect;

                // Assign specified headers

                if (requestHeaders != null)
                {
                    foreach (string key in requestHeaders.AllKeys)
                    {
                        webRequest.Headers[key] = requestHeaders[key];
                    }
                }

                // Cancel may have run while the request was being built; in that case the request
                // is dropped and never started.
                lock (lockObj)
                {
                    if (!this.isCancelled)
                    {
                        this.currentRequestState.Request = webRequest;
                    }
                    else
                    {
                        webRequest = null;
                    }
                }

                // Begin the request if its object still exists
                if (webRequest != null)
                {
                    try
                    {
                        var task = webRequest.GetResponseAsync();
                        // Completion runs WebRespCallback on a task continuation thread, not the
                        // caller's thread.
                        task.ContinueWith(WebRespCallback);
                    }
                    catch (InvalidOperationException ex)
                    {
                        SetCurrentResponseException(ex);
                        ProcessCurrentRequestFailure();
                    }

                    // Set even when starting threw, because the failure was already reported
                    // through the callback.
                    requestStarted = true;
                }
            }
            return requestStarted;
        }

        /// <summary>
        /// Dispatches asynchronous call back tasks once web requests completes.
        /// </summary>
        /// <param name="task">The completed response task</param>
        private void WebRespCallback(Task<WebResponse> task)
        {
            bool responseFailure = false;

            IHttpResponse response = null;
            Stream stream = null;

            if (task.Exception == null)
            {
                // A status other than OK yields no stream, which leads to a failure report below.
                response = new HttpResponse(task.Result as HttpWebResponse);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    stream = response.GetResponseStream();
                }
            }
            else
            {
                var webException = task.Exception.InnerException as WebException;
                if (webException != null)
                {
                    WebExceptionStatus status = webException.Status;
                    // Cancel aborts the request, which surfaces here; nothing is reported because
                    // cancellation already suppressed the callback.
                    if (status == WebExceptionStatus.RequestCanceled)
                    {
                        // The request was cancelled; there is nothing to report
                    }
                    else
                    {
                        SetCurrentResponseException(webException);
                        responseFailure = true;
                    }
                }
                else
                {
                    // Falls back to the aggregate itself when it has no inner exception.
                    SetCurrentResponseException(task.Exception.InnerException ?? task.Exception);
                    responseFailure = true;
                }
            }

            lock (lockObj)
            {
                // Only notify the current request if it is still operational
                if (!isCancelled && !responseFailure)
                {
                    // The request was successful
                    currentRequestState.Response = response;

                    // Record the response received
                    httpResponseData.StatusCode = currentRequestState.Response.StatusCode;
                    httpResponseData.ContentType = currentRequestState.Response.ContentType;

                    // Only handle the response stream if the request was ostensibly successful
                    if (httpResponseData.StatusCode == HttpStatusCode.OK)
                    {
                        currentRequestState.ResponseStream = stream;
                        responseFailure = false;
                    }
                    else
                    {
                        responseFailure = true;
                    }
                }
            }

            // Process the response stream if it we've still got a valid one
            if ((stream != null) && !responseFailure)
            {
                // Seek to the location where we're to put the buffered data
                httpResponseData.CreateResponseBuffer((int)response.ContentLength);

                // Attempt to read the stream data
                try
                {
                    // Reading continues in ReadCallback, which chains reads until a zero-length
                    // read.
                    var readTask = stream.ReadAsync(readBuffer, 0, READ_BUFFER_SIZE);
                    readTask.ContinueWith(ReadCallback);
                }
                catch (IOException ex)
                {
                    SetCurrentResponseException(ex);
                    responseFailure = true;
                }
                catch (ArgumentException ex)
                {
                    SetCurrentResponseException(ex);
                    responseFailure = true;
                }
                catch (NotSupportedException ex)
                {
                    SetCurrentResponseException(ex);
                    responseFailure = true;
                }
                catch (InvalidOperationException ex)
                {
                    SetCurrentResponseException(ex);
                    responseFailure = true;
                }
            }

            if (responseFailure)
            {
                ProcessCurrentRequestFailure();
            }
        }

        /// <summary>
        /// Handles a completed read of the response stream, issuing further reads until
        /// the end of the stream is reached
        /// </summary>
        /// <param name="task">The completed read task</param>
        private void ReadCallback(Task<int> task)
        {
            // Assume there was a failure
            bool responseFailure = true;
            Stream stream;

            try
            {
                // Default value
                stream = null;

                // Task.Result rethrows a failed read as AggregateException, caught below.
                int cbRead = task.Result;

                // Obtain the current stream under lock
                lock (lockObj)
                {
                    if (!isCancelled)
                    {
                        stream = currentRequestState.ResponseStream;
                    }
                }

                lock (lockObj)
                {
                    // When cancelled, the stream is null, so this call ends as a failure report
                    // that the cancelled state keeps from reaching the callback.
                    if (!isCancelled && (stream != null))
                    {
                        // Handle any incoming bytes
                        if (cbRead > 0)
                        {
                            // Append the new data to the httpResponseData  object's buffer.
                            httpResponseData.AppendResponseData(readBuffer, cbRead);

                            // Issue another read operation until we've hit EOF or an exception occurs.
                            var readTask = stream.ReadAsync(readBuffer, 0, READ_BUFFER_SIZE);
                            readTask.ContinueWith(ReadCallback);
                            // Returns so the request is not reported until the final read
                            // completes.
                            return;
                        }
                        else
                        {
                            // If there were no errors or close callbacks, all is well
                            responseFailure = false;
                        }
                    }
                }
            }
            catch (IOException ex)
            {
                SetCurrentResponseException(ex);
                // responseFailure should still be true 
            }
            catch (ArgumentException ex)
            {
                SetCurrentResponseException(ex);
                // responseFailure should still be true 
            }
            catch (NotSupportedException ex)
            {
                SetCurrentResponseException(ex);
                // responseFailure should still be true 
            }
            catch (AggregateException ex)
            {
                SetCurrentResponseException(ex.InnerException ?? ex);
                // responseFailure should still be true 
            }

            if (responseFailure)
            {
                ProcessCurrentRequestFailure();
            }
            else
            {
                // other wise we've received all of our data, and 
                // may proceed accordingly.
                ProcessCurrentRequestComplete();
            }
        }
    }
}
