using System.Runtime.CompilerServices;
using Windows.Foundation;
using Windows.Foundation.Metadata;
using FenreVio;
using FenreVio.Shared;


namespace FenreVio.Shared.WinRT
{
    [Version(0x065D0002)]
    [Guid(0x4B2A9C89, 0xB8B1, 0x58CD, 0x58, 0xFE, 0x31, 0x35, 0xE4, 0xC5, 0x37, 0x7B)]
    [ExclusiveTo(typeof(AdPlacement))]
    internal interface IAdPlacementClass
    {
        /// <summary>
        /// Callers poll this to receive stored ad results as events.
        /// </summary>
        void Ping();
    }
}
