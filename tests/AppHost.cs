using System;
using System.Diagnostics;
using System.Threading;
using FenreVio.Shared.WinRT;
using Xunit;

[assembly: CollectionBehavior(CollectionBehavior.CollectionPerAssembly, DisableTestParallelization = true)]

namespace FenreVio.Shared.Tests
{
    /// <summary>
    /// Plays the app's part, as a Windows Store app drives the ad placement.
    /// </summary>
    internal static class AppHost
    {
        /// <summary>
        /// Subscribes both events, calls GetAd and then Ping until an event arrives; returns that
        /// event's arguments, or null after ten seconds.
        /// </summary>
        internal static object RequestAd(AdControl control)
        {
            object received = null;
            control.AdRefreshed += (sender, args) => received = args;
            control.ErrorOccurred += (sender, args) => received = args;
            Assert.Null(control.GetAd());
            Stopwatch watch = Stopwatch.StartNew();
            while (received == null && watch.Elapsed < TimeSpan.FromSeconds(10))
            {
                Thread.Sleep(10);
                control.Ping();
            }

            return received;
        }
    }
}
