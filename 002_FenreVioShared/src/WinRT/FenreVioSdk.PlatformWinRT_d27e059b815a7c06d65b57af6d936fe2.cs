/*
 * Wraps a shared advertisement for WinRT callers and reads its renderer URL, ad parameters and PRM
 * parameters. AdPlacementAdapter supplies the ad through the internal write-only
 * SharedAdvertisement property. Every getter throws an AdException of kind InvalidServerResponse
 * when no ad is set or the ad is not a PolymorphicAd; otherwise a missing value becomes "" for the
 * URL and "{}" for either parameter string.
 */
using System;
using FenreVio.Shared;

namespace FenreVio.Shared.WinRT
{
    /// <summary>  
    /// Wraps a shared advertisement and exposes its renderer URL and parameters.
    /// </summary>
    [global::Windows.Foundation.Metadata.Version(103612417)]
    [global::Windows.Foundation.Metadata.Activatable(103612417)]
    sealed class AdvertisementAdapter : IAdvertisementClass
    {
        /// <summary>
        /// Null until SharedAdvertisement is set; it can also be set to null, which makes every
        /// getter throw.
        /// </summary>
        private IAdvertisement ad;

        /// <summary>Initializes a new instance of the <see cref="FenreVio.Shared.WinRT.AdvertisementAdapter"/> class.</summary>
        public AdvertisementAdapter()
        {
        }

        internal IAdvertisement SharedAdvertisement
        {
            set
            {
                ad = value;
            }
        }

        public String RendererUrl
        {
            get
            {
                if (ad == null)
                {
                    throw new AdException(AdErrorKind.InvalidServerResponse, "renderer not available - ad is null");
                }
                var polyAd = ad as PolymorphicAd;

                if (polyAd == null)
                {
                    throw new AdException(AdErrorKind.InvalidServerResponse, "ad type not supported");
                }

                // A missing URL yields "" rather than null.
                return polyAd.RendererUrl ?? "";
            }
        }

        public String AdParameters
        {
            get
            {
                if (ad == null)
                {
                    throw new AdException(AdErrorKind.InvalidServerResponse, "ad parameters not available - ad is null");
                }
                var polyAd = ad as PolymorphicAd;
                
                if (polyAd == null)
                {
                    throw new AdException(AdErrorKind.InvalidServerResponse, "ad type not supported");
                }
                
                // A missing value becomes the text of an empty JSON object.
                return polyAd.AdParameters ?? "{}";
            }
        }

        public String PrmParameters
        {
            get
            {
                if (ad == null)
                {
                    throw new AdException(AdErrorKind.InvalidServerResponse, "ad prm not available - ad is null");
                }
                var polyAd = ad as PolymorphicAd;
                
                if (polyAd == null)
                {
                    throw new AdException(AdErrorKind.InvalidServerResponse, "ad type not supported");
                }
                
                // A missing value becomes "{}", as for AdParameters.
                return polyAd.PrmParameters ?? "{}";
            }
        }
    }
}
