/*
 * Declares GetSdkInfo as an extern static with no body in this class; the Static attribute names
 * ISdkInfoProviderStatic as the interface that carries its static members.
 */
namespace FenreVio.Shared.WinRT
{
    using System;
    using Windows.UI.Core;

    using Windows.ApplicationModel;

    using FenreVio.Shared;

        /// <summary>SdkInfoProvider</summary>
        [global::Windows.Foundation.Metadata.Static(typeof(ISdkInfoProviderStatic), 103612417)]
        [global::Windows.Foundation.Metadata.Version(103612417)]
        public sealed class SdkInfoProvider : ISdkInfoProviderClass
        {
            public static extern SdkInfo GetSdkInfo();
        }
}
