/*
 * Public error categories for the ad code. AdControl turns a member name such as Other into the
 * string carried by AdErrorEventArgs.ErrorCode.
 */
using FenreVio.Shared;
using System;
using Windows.Foundation.Metadata;

namespace FenreVio
{
    [Version(0x065D0002)]
    public enum ErrorCode
    {
        Unknown                     = 0,
        NoAdAvailable               = 1,
        NetworkConnectionFailure    = 2,
        ClientConfiguration         = 3,
		ServerSideError             = 4,
        InvalidServerResponse       = 5,
        Other                       = 6
    }
}
