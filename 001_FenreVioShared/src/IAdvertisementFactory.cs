namespace FenreVio.Shared
{
    internal interface IAdvertisementFactory
    {
        /// <summary>
        /// Builds an ad from the raw server response text.
        /// </summary>
        IAdvertisement CreateFromResponse(string response);
    }
}
