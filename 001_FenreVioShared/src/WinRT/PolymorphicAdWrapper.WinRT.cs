/*
 * Gives script callers read access to a polymorphic ad. AdControl sets the ad through the
 * write-only SharedAdvertisement, and each public getter checks it before reading a field. A
 * missing ad, or one that is not a PolymorphicAd, makes every getter throw AdException with
 * InvalidServerResponse rather than return partial data. Null fields fall back to defaults: an
 * empty string for the renderer URL, and "{}", an empty JSON object, for both parameter sets.
 */
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Foundation.Metadata;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using System;
using Windows.Data.Json;
using System.Diagnostics.CodeAnalysis;

namespace FenreVio.Shared.WinRT
{
    [Activatable(0x065D0002)]
    [Version(0x065D0002)]
    internal sealed class AdvertisementWrapper : IAdvertisementClass
    {
        /// <summary>
        /// Write-only: the ad can be replaced but never read back directly, only through the typed
        /// getters below.
        /// </summary>
        internal IAdvertisement SharedAdvertisement
        {
            set { ad = value; }
        }

        public string RendererUrl
        {
            get
            {
                if (ad == null)
                {
                    throw new AdException(AdErrorKind.InvalidServerResponse, "renderer not available - ad is null");
                }

                PolymorphicAd polymorphicAd = ad as PolymorphicAd;

                if (polymorphicAd == null)
                {
                    throw new AdException(AdErrorKind.InvalidServerResponse, "ad type not supported");
                }

                // A null renderer URL is returned as an empty string instead of null.
                return polymorphicAd.RendererUrl ?? "";
            }
        }

        public string AdParameters
        {
            get
            {
                if (ad == null)
                {
                    throw new AdException(AdErrorKind.InvalidServerResponse, "ad parameters not available - ad is null");
                }

                PolymorphicAd polymorphicAd = ad as PolymorphicAd;

                if (polymorphicAd == null)
                {
                    throw new AdException(AdErrorKind.InvalidServerResponse, "ad type not supported");
                }

                // Returns an empty JSON object when the ad carries no parameters, so callers never
                // receive null.
                return polymorphicAd.AdParameters ?? "{}";
            }
        }

        public string PrmParameters
        {
            get
            {
                if (ad == null)
                {
                    throw new AdException(AdErrorKind.InvalidServerResponse, "ad prm not available - ad is null");
                }

                PolymorphicAd polymorphicAd = ad as PolymorphicAd;

                if (polymorphicAd == null)
                {
                    throw new AdException(AdErrorKind.InvalidServerResponse, "ad type not supported");
                }

                return polymorphicAd.PrmParameters ?? "{}";
            }
        }

        /// <summary>
        /// Null until AdControl assigns SharedAdvertisement. It stays null when Ping wraps a
        /// placement whose Advertisement is null, and then every getter throws.
        /// </summary>
        private IAdvertisement ad;
    }
}
