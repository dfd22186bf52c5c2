// Does the part of the Windows Store app that hosts the ad placement: sets AdControl's properties
// from Name=value arguments, asks for an ad, pings until the result arrives and prints it, then
// prints the SDK info.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Threading;
using FenreVio.Shared.WinRT;

namespace AdHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            AdControl control = new AdControl();
            foreach (string arg in args)
            {
                int equals = arg.IndexOf('=');
                // A name must come before the first '='. With no '=' or a leading '=', GetProperty
                // is never called and the run ends with exit code 2. GetProperty matches the name
                // exactly, case included.
                PropertyInfo property = equals > 0 ? typeof(AdControl).GetProperty(arg.Substring(0, equals)) : null;
                if (property == null)
                {
                    Console.Error.WriteLine("Not Name=value with one of AdControl's properties: " + arg);
                    return 2;
                }

                // Everything after the first '=' is the value, so Keywords=a=b gives "a=b". The
                // invariant culture makes Latitude=45.5 parse the same on every machine. Text the
                // property type cannot take throws out of Main instead of returning 2.
                property.SetValue(control, Convert.ChangeType(arg.Substring(equals + 1), property.PropertyType, CultureInfo.InvariantCulture));
            }

            bool arrived = false;
            // Both handlers are attached before GetAd, so an event raised during that call is
            // still seen.
            control.AdRefreshed += (sender, refreshed) =>
            {
                arrived = true;
                PrintAd("AdRefreshed", refreshed.Ad);
            };
            control.ErrorOccurred += (sender, error) =>
            {
                arrived = true;
                Console.WriteLine("ErrorOccurred " + error.ErrorCode + ": " + error.ErrorMessage);
            };

            AdvertisementWrapper ad = control.GetAd();
            if (ad != null)
            {
                arrived = true;
                PrintAd("GetAd", ad);
            }

            Stopwatch watch = Stopwatch.StartNew();
            // Checks the flag before each 100 ms sleep and Ping, for up to ten seconds. An ad
            // returned directly by GetAd skips the loop entirely.
            while (!arrived && watch.Elapsed < TimeSpan.FromSeconds(10))
            {
                Thread.Sleep(100);
                control.Ping();
            }

            // A timeout or an ErrorOccurred still ends with the SDK info and exit code 0. Only a
            // bad argument returns 2.
            if (!arrived)
            {
                Console.WriteLine("No ad and no error within ten seconds.");
            }

            SdkInfo info = SdkInfoProvider2.GetSdkInfo();
            Console.WriteLine("SdkInfo sdkVersion=" + info.sdkVersion + " client=" + info.client + " runtimeType=" + info.runtimeType);
            return 0;
        }

        private static void PrintAd(string source, AdvertisementWrapper ad)
        {
            Console.WriteLine(source + " RendererUrl: " + ad.RendererUrl);
            Console.WriteLine(source + " AdParameters: " + ad.AdParameters);
            Console.WriteLine(source + " PrmParameters: " + ad.PrmParameters);
        }
    }
}
