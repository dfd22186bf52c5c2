using System;
using System.ComponentModel;

namespace FenreVio.Shared
{
    [Flags]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal enum AdType : int
    {
        Unknown = 0,
        /// <summary>
        /// The enum has flags. PolymorphicAd is the only real type, so All equals it.
        /// </summary>
        PolymorphicAd = 1 << 3,
        All = PolymorphicAd
    }

    /// <summary>
    /// Called when a placement finishes an ad request. The exception is null on success.
    /// </summary>
    internal delegate void NewAdSubscriber(AdPlacement adPlacement, AdException exception);

    internal interface IAdvertisement
    {
        void Close();

        bool Expired { get; }

        bool HasBeenDisplayed { get; set; }

        AdType AdType { get; }

        /// <summary>
        /// Fills the ad from the parsed response node and from its ad and prm parts as JSON text.
        /// </summary>
        void SetResponseData(object adResponseNode, string adNodeString, string prmNodeString);
    }
}
