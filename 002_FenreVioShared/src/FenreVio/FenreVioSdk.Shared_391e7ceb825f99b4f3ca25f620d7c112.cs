/*
 * Lists the ad error kinds, numbered 0 to 6; their names serve as error code strings in the WinRT
 * error events.
 */
using System;
using System.Collections.Concurrent;

namespace FenreVio
{
    /// <summary>Generic ad error types.</summary>
    [global::Windows.Foundation.Metadata.Version(103612417)]
    internal enum AdErrorKind
    {
        Unknown = 0,
        NoAdAvailable = 1,
        NetworkConnectionFailure = 2,
        ClientConfiguration = 3,
        ServerSideError = 4,
        InvalidServerResponse = 5,
        Other = 6
    };
}
