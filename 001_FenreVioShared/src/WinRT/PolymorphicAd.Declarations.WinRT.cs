/*
 * Event data for AdRefreshed. Ping sets Ad to a wrapper around the placement's current
 * advertisement before it invokes handlers.
 */
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation.Metadata;
using System.Runtime.CompilerServices;
using Windows.Foundation;
using FenreVio.Shared.WinRT;

namespace FenreVio.Shared.WinRT
{
    [Version(0x065D0002)]
    [Activatable(0x065D0002)]
    internal sealed partial class AdRefreshedEventArgs : IAdEventArgsClass
    {
        public AdvertisementWrapper Ad { get; set; }
    }
}
