/*
 * xUnit tests of AdControl. Some check its property rules directly; others run whole ad requests
 * through AppHost.RequestAd, whose result must be exactly AdRefreshedEventArgs for an ad or
 * AdErrorEventArgs for a failure.
 */
using System;
using FenreVio.Shared.WinRT;
using Xunit;

namespace FenreVio.Shared.Tests
{
    public class AdControlTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this resets AdManager's shared state each
        /// time. Without it, the application id from an earlier test would turn a later request
        /// into the second-id error.
        /// </summary>
        public AdControlTests()
        {
            AdManager.Deinitialize();
        }

        [Fact]
        public void TestAdArrivesThroughPing()
        {
            AdControl control = new AdControl { ApplicationId = "test_client", AdUnitId = "Image_320x50", Width = 320, Height = 50 };

            AdRefreshedEventArgs refreshed = Assert.IsType<AdRefreshedEventArgs>(AppHost.RequestAd(control));

            Assert.Equal("http://ads1.msn.com/ads/w8/20120223/microsoft.advertising.renderers.html5.image.js", refreshed.Ad.RendererUrl);
            Assert.Contains("image_320x50.jpg", refreshed.Ad.AdParameters);
        }

        [Fact]
        public void InvalidCountryArrivesAsErrorWithResourceText()
        {
            AdControl control = new AdControl { ApplicationId = "test_client", AdUnitId = "Image_320x50", Width = 320, Height = 50, CountryOrRegion = "USA" };

            // On AdControl the three-letter code is accepted at set time, and the failure arrives
            // as the request's error. AdManager's setter throws for the same value.
            AdErrorEventArgs error = Assert.IsType<AdErrorEventArgs>(AppHost.RequestAd(control));

            Assert.Equal("Other", error.ErrorCode);
            Assert.Equal("The country or region code must be exactly two characters long.", error.ErrorMessage);
        }

        [Fact]
        public void JavaScriptEmptyValuesAndOutOfRangeCoordinatesAreNoValue()
        {
            AdControl control = new AdControl { Keywords = "null", PostalCode = "undefined", AdUnitId = "" };
            Assert.Equal("", control.Keywords);
            Assert.Equal("", control.PostalCode);
            // Allowed because the id was still empty. An empty value does not fix the id the way
            // "Unit" does in the test below.
            control.AdUnitId = "Unit";

            control.Latitude = 45.5f;
            control.Longitude = -120.25f;
            Assert.Equal(45.5f, control.Latitude);
            Assert.Equal(-120.25f, control.Longitude);
            // Values outside ±90 and ±180 become 0, rather than being clamped or keeping 45.5 and
            // -120.25.
            control.Latitude = 90.5f;
            control.Longitude = -180.5f;
            Assert.Equal(0f, control.Latitude);
            Assert.Equal(0f, control.Longitude);
        }

        [Fact]
        public void AdUnitIdCannotChangeOnceSet()
        {
            AdControl control = new AdControl { AdUnitId = "Unit" };
            // Setting the same value again is no change and does not throw.
            control.AdUnitId = "Unit";
            Assert.Throws<ArgumentException>(() => control.AdUnitId = "Other");
            Assert.Equal("Unit", control.AdUnitId);
        }

        [Fact]
        public void ASecondApplicationIdGetsAnError()
        {
            AppHost.RequestAd(new AdControl { ApplicationId = "test_client", AdUnitId = "Image_320x50", Width = 320, Height = 50 });

            // The first request fixed the id to test_client, so a different id fails through the
            // error event, not an exception.
            AdErrorEventArgs error = Assert.IsType<AdErrorEventArgs>(AppHost.RequestAd(new AdControl { ApplicationId = "other_app", AdUnitId = "Image_320x50" }));

            Assert.Equal("Other", error.ErrorCode);
        }

        [Fact]
        public void SdkInfoNamesVersionClientAndRuntime()
        {
            AppHost.RequestAd(new AdControl { ApplicationId = "test_client", AdUnitId = "Image_320x50", Width = 320, Height = 50 });

            SdkInfo info = SdkInfoProvider2.GetSdkInfo();

            Assert.Equal(AdClientVersion.BuildVersion, info.sdkVersion);
            Assert.Equal("Windows", info.client);
            Assert.Equal("WWA", info.runtimeType);
        }
    }
}
