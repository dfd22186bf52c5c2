/*
 * Declares the static interface for SdkInfoProvider and the SdkInfo value type, which has three
 * public string fields for the SDK version, client and runtime type.
 */
using System;
using System.Runtime.CompilerServices;
using Windows.Foundation;
using Windows.Foundation.Metadata;
using FenreVio.Shared.WinRT;
using System.Runtime.InteropServices.WindowsRuntime;

namespace FenreVio.Shared.WinRT
{

    [Version(0x065D0002)]
    [Guid(1788044075, 42678, 24512, 83, 66, 34, 221, 218, 102, 3, 32)]
    [ExclusiveTo(typeof(SdkInfoProvider))]
    internal interface ISdkInfoProviderStatic
    {
        /// <summary>
        /// Implemented by SdkInfoProvider2.GetSdkInfo, which returns a cached snapshot.
        /// </summary>
        SdkInfo GetSdkInfo();
    }

    /// <summary>
    /// Returned by value, so a caller that changes a field alters only its own copy.
    /// </summary>
    [Version(0x065D0002)]
    public struct SdkInfo
    {
        public string sdkVersion;
        public string client;
        public string runtimeType;
    }

}
