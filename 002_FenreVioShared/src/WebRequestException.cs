using System;

namespace FenreVio.Shared
{
    /// <summary>
    /// Exception wrapper for issues pertaining to a web request.
    /// </summary>
	internal class WebRequestException : Exception
    {
        public static readonly string DefaultErrorMessage = "Web request error";

        /// <summary>
        /// With no inner exception, the default message is used so the exception always has text.
        /// </summary>
        public WebRequestException(Exception innerException):base(innerException != null ? innerException.Message : DefaultErrorMessage, innerException)
        {
        }
     }
}
