using System;
using System.Reflection;

namespace FenreVio.Shared.WinRT
{
    [Windows.Foundation.Metadata.Version(106758146U)]
    [Windows.Foundation.Metadata.Static(typeof(ISdkInfoProviderStatic), 106758146U)]
    internal static class SdkInfoProvider2
    {
        private const string Client = "Windows";
        private const string VersionDefault = "0.0.0.0";

        public static SdkInfo GetSdkInfo()
        {
            return sdkInfo;
        }

        private static SdkInfo InitializeInfo()
        {
            SdkInfo info = new SdkInfo();

            AssemblyFileVersionAttribute attribute = typeof(SdkInfoProvider2).GetTypeInfo().Assembly.GetCustomAttribute<AssemblyFileVersionAttribute>();
            // Without the attribute, callers see the fixed default instead of getting an error.
            info.sdkVersion = attribute != null ? attribute.Version : VersionDefault;
            info.client = Client;
            info.runtimeType =  ManifestCapabilities.RuntimeType;

            return info;
        }

        /// <summary>
        /// Static initializer that runs before the class is first used, so GetSdkInfo never sees an
        /// unfilled struct and ManifestCapabilities.RuntimeType is read only once.
        /// </summary>
        private static readonly SdkInfo sdkInfo = InitializeInfo();
    } 
}
