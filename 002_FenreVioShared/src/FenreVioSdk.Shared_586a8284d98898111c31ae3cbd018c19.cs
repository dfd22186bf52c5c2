/*
 * Holds the client build version as a compile-time string constant.
 */
using Windows.System.Profile;
using Windows.UI.Core;

namespace FenreVio.Shared
{
    static class AdClientVersion
    {
        internal const string BuildVersion = "6.1.0813.1";
    }
}
