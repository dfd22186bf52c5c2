namespace FenreVio.Shared.WinRT
{
    /// <summary>  
    /// Representation of an advertisement triggered event.
    /// </summary>
    [global::Windows.Foundation.Metadata.Version(103612417)]
    [global::Windows.Foundation.Metadata.Activatable(103612417)]
    sealed class AdEventArgsFactory : IAdEventArgsClass
    {
        /// <summary>Initializes a new instance of the <see cref="FenreVio.Shared.WinRT.AdEventArgsFactory"/> class.</summary>
        public AdEventArgsFactory()
        {
        }

        /// <summary>The ad that arrived.</summary>
        public AdvertisementAdapter Ad { get; set; }
    }
}
