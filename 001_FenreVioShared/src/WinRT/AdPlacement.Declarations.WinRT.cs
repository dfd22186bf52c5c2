/*
 * Declares the public, activatable AdPlacement type with a parameterless constructor and Ping,
 * both marked extern and given no C# body.
 */
using System.Runtime.CompilerServices;
using Windows.Foundation;
using Windows.Foundation.Metadata;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Interop;
using Windows.UI.Xaml.Media;
using FenreVio.Shared.WinRT;


namespace FenreVio.Shared.WinRT
{
    [Version(0x065D0002)]
    [Activatable(0x065D0002)]
    public sealed class AdPlacement : IAdPlacementClass
    {
        public extern AdPlacement();

        public extern void Ping();
    } 
}
