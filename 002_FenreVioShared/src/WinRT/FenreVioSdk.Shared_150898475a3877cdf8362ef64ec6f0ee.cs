namespace FenreVio.Shared.WinRT
{
    /// <summary>Provides the versions for software components.</summary>
    [global::Windows.Foundation.Metadata.Version(103612417)]
    public struct SdkInfo
    {
        public System.String sdkVersion;
        public System.String client;
        public System.String runtimeType;
    }
}
