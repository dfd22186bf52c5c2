namespace FenreVio.Shared
{
    internal static class AdClientVersion
    {
        /// <summary>
        /// The client build version as a fixed string.
        /// </summary>
        internal const string BuildVersion = "6.1.0604.2";
    }
}
