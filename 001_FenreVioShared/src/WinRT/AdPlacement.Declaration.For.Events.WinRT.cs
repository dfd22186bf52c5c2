/*
 * Windows Runtime interface declarations, each with a fixed GUID and marked ExclusiveTo one class
 * so that its metadata binds to that class alone. Only IAdPlacementClass has a member, Ping. The
 * others are empty and act only as the class interfaces of Advertisement, AdRefreshedEventArgs,
 * AdErrorEventArgs and SdkInfoProvider.
 */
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
        /// Implemented by AdControl.Ping, which delivers queued ad results to event handlers on the
        /// thread that calls it.
        /// </summary>
        void Ping();
    }

    [Version(0x065D0002)]
    [Guid(0xFFE83F8C, 0x93BD, 0x4501, 0x87, 0x44, 0x34, 0x2F, 0x4E, 0xA9, 0x52, 0x45)]
    [ExclusiveTo(typeof(Advertisement))]
    internal interface IAdvertisementClass
    {
    }

    [Version(0x065D0002)]
    [Guid(0x15FC817D, 0x9595, 0x4863, 0xB1, 0xBB, 0x92, 0x81, 0x00, 0xAC, 0xB3, 0x18)]
    [ExclusiveTo(typeof(AdRefreshedEventArgs))]
    internal interface IAdEventArgsClass
    {
    }

    [Version(0x065D0002)]
    [Guid(0xE931941C, 0xC12A, 0x429A, 0xB1, 0x36, 0xAB, 0x25, 0xE7, 0x34, 0x89, 0x41)]
    [ExclusiveTo(typeof(AdErrorEventArgs))]
    internal interface IAdErrorEventArgsClass
    {
    }

    [Version(0x065D0002)]
    [Guid(0x43AA56BC, 0xBC8B, 0x4393, 0x82, 0x7F, 0xBD, 0xF3, 0xB3, 0x40, 0xE5, 0xF7)]
    [ExclusiveTo(typeof(SdkInfoProvider))]
    internal interface ISdkInfoProviderClass
    {
    }
}
