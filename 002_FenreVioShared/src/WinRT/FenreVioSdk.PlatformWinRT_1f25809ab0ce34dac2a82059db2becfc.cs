/*
 * Builds the SDK information once, when the type is first used, and returns that same value from
 * every GetSdkInfo call.
 */
using System;
using System.Reflection;
using Windows.UI.Core;

using Windows.ApplicationModel;
using FenreVio.Shared;

namespace FenreVio.Shared.WinRT
{
        /// <summary>Provides the versions for software components.</summary>
        [global::Windows.Foundation.Metadata.Version(103612417)]
        [global::Windows.Foundation.Metadata.Static(typeof(ISdkInfoProviderStatic), 103612417)]
        static class SdkInfoProviderStatics
        {
            const string Client = "Windows";
            const string VersionDefault = "0.0.0.0";

            public static SdkInfo GetSdkInfo() => sdkInfo;

            private static SdkInfo InitializeInfo()
            {
                SdkInfo info = default(SdkInfo);
    
                var assembly = typeof(SdkInfoProviderStatics).GetTypeInfo().Assembly;
                var attr = assembly.GetCustomAttribute<AssemblyFileVersionAttribute>();
                // Uses the assembly's file version attribute; without one the version reads
                // 0.0.0.0.
                info.sdkVersion = attr != null ? attr.Version : VersionDefault;
                info.client = Client;
                info.runtimeType = ManifestCapabilities.RuntimeType;
    
                return info;
            }

            /// <summary>
            /// Static readonly, so InitializeInfo runs once during type initialization.
            /// </summary>
            private static readonly SdkInfo sdkInfo = InitializeInfo();
        }
}
