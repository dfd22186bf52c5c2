using System;

namespace FenreVio.Shared
{
    /// <summary>
    /// An exception thrown by the Ad Control.  An error code is passed with the exception.
    /// The exception code generally describes why a particular function performed in the manner that it did.
    /// </summary>
	internal class AdException : Exception
	{
		public AdException(string errorMessage) : base(errorMessage) 
		{}

        public AdException(string errorMessage, Exception innerException) : base(errorMessage, innerException)
        {}

        /// <summary>
        /// The error code is only set by the overloads that take one; the others leave its default
        /// value.
        /// </summary>
        public AdException(AdErrorKind errorCode, string errorMessage) : base(errorMessage) 
		{
			this.ErrorCode = errorCode;
		}

        public AdException(AdErrorKind errorCode, string errorMessage, Exception innerException) : base(errorMessage, innerException)
        {
            this.ErrorCode = errorCode;
        }

        /// <summary>
        /// The error code for the exception.
        /// </summary>
        public AdErrorKind ErrorCode { get; private set; }
    }
}
