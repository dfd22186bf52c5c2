namespace FenreVio.Shared.WinRT
{
    /// <summary>  
    /// Representation of an advertisement error event.
    /// </summary>
    [global::Windows.Foundation.Metadata.Activatable(103612417)]
    [global::Windows.Foundation.Metadata.Version(103612417)]
    sealed class AdErrorEventArgsFactory : IAdErrorEventArgsClass
    {
        /// <summary>Initializes a new instance of the <see cref="AdErrorEventArgsFactory"/> class.</summary>
        public AdErrorEventArgsFactory()
        {
        }

        /// <summary>The error's message.</summary>
        public string ErrorMessage { get; set; }

        /// <summary>The name of the error's <see cref="AdErrorKind"/>.</summary>
        public string ErrorCode { get; set; }
    }
}
