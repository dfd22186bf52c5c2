/*
 * Collects a response body in chunks, along with the status code, the content type and any
 * exception. CreateResponseBuffer must be called first with the expected length, and then
 * AppendResponseData is called for each chunk. The buffer grows whenever the data runs past the
 * length it was given.
 */
using System;
using System.Net;

namespace FenreVio.Shared
{
    internal class HttpResponseData
    {
        public HttpResponseData(Exception innerException)
            : this()
        {
            this.InnerException = innerException;
        }

        public HttpResponseData()
        {
            // A status of -1 is not a real HTTP code, so it marks a response whose status was
            // never received.
            this.StatusCode = (HttpStatusCode)(-1);
        }

        public void CreateResponseBuffer(int length)
        {
            // For a length of zero or less no buffer is made, and AppendResponseData then drops
            // every chunk because Response is null.
            if (length > 0)
            {
                this.CurrentResponseLength = 0;
                this.Response = new byte[length];
            }
            else
            {
                this.ClearResponseBuffer();
            }
        }

        public void AppendResponseData(byte[] data, int dataLength)
        {
            if (dataLength > 0 && this.Response != null)
            {
                // Growth is to the exact size needed. For example, with a 100-byte buffer holding
                // 90 bytes and a 20-byte chunk, a 110-byte array is made and the 90 bytes are
                // copied into it first.
                if (this.CurrentResponseLength + dataLength > this.Response.Length)
                {
                    byte[] newResponse = new byte[this.CurrentResponseLength + dataLength];
                    Array.Copy(this.Response, newResponse, this.CurrentResponseLength);
                    this.Response = newResponse;
                }

                Array.Copy(data, 0, this.Response, this.CurrentResponseLength, dataLength);
                this.CurrentResponseLength += dataLength;
            }
        }

        public void ClearResponseBuffer()
        {
            this.Response = null;
            this.CurrentResponseLength = 0;
        }

        public HttpStatusCode StatusCode { get; set; }

        public string ContentType { get; set; }

        public Exception InnerException { get; set; }

        /// <summary>
        /// Can be longer than the data received when fewer bytes came in than were allocated; only
        /// the first CurrentResponseLength bytes are valid.
        /// </summary>
        public byte[] Response { get; private set; }

        public int CurrentResponseLength { get; private set; }
    }
}
