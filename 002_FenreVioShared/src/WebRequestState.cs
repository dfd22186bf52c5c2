using System.IO;

namespace FenreVio.Shared
{
    /// <summary>
    /// Simple class that encapsulates the state of the impending and current request
    /// </summary>
	internal class WebRequestState
    {
        /// <summary>
        /// The request made with a given webby request
        /// </summary>
        public IHttpRequest Request
        {
            get;
            set;
        }

        /// <summary>
        /// The response generated after a request successfully completes
        /// </summary>
        public IHttpResponse Response
        {
            get;
            set;
        }

        /// <summary>
        /// The read stream from the response
        /// </summary>
        public Stream ResponseStream
        {
            get;
            set;
        }

        /// <summary>
        /// Closes the response and sets all references to NULL
        /// </summary>
        public void Cleanup()
        {
            // The stream is only dropped here, not closed; closing the response is relied on to
            // release it.
            if (ResponseStream != null)
            {
                ResponseStream = null;
            }

            if (Response != null)
            {
                // The request is not cleared here; Cancel reads it before calling Cleanup.
                Response.Close();
                Response = null;
            }
        }
    }
}
