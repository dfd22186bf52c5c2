using System.Collections.Concurrent;

namespace FenreVio.Shared
{
    /// <summary>Internal interface used by ad request objects to fetch the correct ad object</summary>
    internal interface IAdvertisementFactory
    {
        /// <summary>
        /// Builds an advertisement from the raw response text.
        /// </summary>
        IAdvertisement CreateFromResponse(string response);
    }
}
