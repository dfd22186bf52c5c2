using System;

namespace FenreVio.Shared
{
    /// <summary>
    /// The IAdvertisement interface defines the container details for any advertisement.</summary>
    internal interface IAdvertisement
    {
        /// <summary>Tells the type of advertisement</summary>
        AdType AdType { get; }

        /// <summary>Closes the ad.</summary>
        void Close();

        /// <summary>Tells whether the advertisement has expired or not.</summary>
        bool Expired { get; }

        /// <summary>Tells whether the advertisement has been returned to the app</summary>
        bool HasBeenDisplayed { get; set; }

        /// <summary>
        /// Takes the parsed ad node along with the ad and prm sections as JSON text.
        /// </summary>
        void SetResponseData(Object adResponseNode, string adNodeString, string prmNodeString);
    }
}
