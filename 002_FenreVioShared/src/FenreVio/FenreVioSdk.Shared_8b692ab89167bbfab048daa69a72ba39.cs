using System;

namespace FenreVio
{
    /// <summary>Ad error codes reported to the app.</summary>
    [global::Windows.Foundation.Metadata.Version(103612417)]
    public enum ErrorCode
    {
        /// <summary>
        /// The values mirror AdErrorKind one to one, from 0 to 6.
        /// </summary>
        Unknown = 0,
        NoAdAvailable = 1,
        NetworkConnectionFailure = 2,
        ClientConfiguration = 3,
        ServerSideError = 4,
        InvalidServerResponse = 5,
        Other = 6
    };
}
