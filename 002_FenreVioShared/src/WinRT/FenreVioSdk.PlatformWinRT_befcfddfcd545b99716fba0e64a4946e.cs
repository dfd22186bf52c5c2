namespace FenreVio.Shared.WinRT
{
    using System;
    using Windows.UI.Core;

    using Windows.ApplicationModel;

    using FenreVio.Shared;

        /// <summary>An ad placement where end users see advertisements.</summary>
        [global::Windows.Foundation.Metadata.Activatable(103612417)]
        [global::Windows.Foundation.Metadata.Version(103612417)]
        public sealed class AdPlacement : global::FenreVio.Shared.WinRT.IAdPlacementClass
        {
            /// <summary>Initializes a new instance of the <see cref="AdPlacement"/> class.</summary>
            public extern AdPlacement();

            /// <summary>
            /// Delivers a pending ad or error to the event handlers on the calling thread.
            /// </summary>
            public extern void Ping();
        }

        /// <summary>An advertisement.</summary>
        [global::Windows.Foundation.Metadata.Version(103612417)]
        [global::Windows.Foundation.Metadata.Activatable(103612417)]
        public sealed class Advertisement : global::FenreVio.Shared.WinRT.IAdvertisementClass
        {
            /// <summary>Initializes a new instance of the <see cref="Advertisement"/> class.</summary>
            public extern Advertisement();
        }

        [global::Windows.Foundation.Metadata.Guid(1261083785, 47281, 22733, 88, 254, 49, 53, 228, 197, 55, 123)]
        [global::Windows.Foundation.Metadata.Version(103612417)]
        [global::Windows.Foundation.Metadata.ExclusiveTo(typeof(AdPlacement))]
        internal interface IAdPlacementClass
        {
            void Ping();
        }

        [global::Windows.Foundation.Metadata.Guid(1788044075, 42678, 24512, 83, 66, 34, 221, 218, 102, 3, 32)]
        [global::Windows.Foundation.Metadata.Version(103612417)]
        [global::Windows.Foundation.Metadata.ExclusiveTo(typeof(SdkInfoProvider))]
        internal interface ISdkInfoProviderStatic
        {
            /// <summary>
            /// Returns the version information built once when the type loads.
            /// </summary>
            SdkInfo GetSdkInfo();
        }

        /// <summary>SdkInfoProvider</summary>
        [global::Windows.Foundation.Metadata.Static(typeof(ISdkInfoProviderStatic), 103612417)]
        [global::Windows.Foundation.Metadata.Version(103612417)]
        public sealed class SdkInfoProvider : ISdkInfoProviderClass
        {
            public static extern SdkInfo GetSdkInfo();
        }
}
