/*
 * Unit tests for the request side: premium ad-unit checks, the keyword limit, the URL
 * AdRequestFactory builds, URL encoding, HTTP error mapping, the response buffer, request
 * validation and override-file parsing. The constructor resets AdManager so that a manager
 * initialized in one test does not carry into the next. RequestUrl builds a 300x250 placement at
 * fixed coordinates and returns the URL the factory would send.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using Xunit;

namespace FenreVio.Shared.Tests
{
    public class RequestTests
    {

        public RequestTests()
        {
            // RequestUrlCarriesModelTypesUserAndLocation calls Initialize, so without this reset
            // the next test would find a manager already set up.
            AdManager.Deinitialize();
        }

        private static string RequestUrl(string adUnitId, AdType adTypes)
        {
            AdPlacement placement = AdPlacement.CreateAdPlacement(adUnitId, adTypes, null, new AdPlacementSize(300, 250));
            // Fixed coordinates let tests assert the exact loc fragment.
            placement.Location = new GeoLocation(47.6062, -122.3321);
            return new AdRequestFactory(placement).RequestData.Url;
        }

        [Fact]
        public void PremiumUnitsAreTheTestListAndNamedIds()
        {
            // For test_client only some names count, while for other apps these cases show
            // all-digit, empty, Contextual1 and tpan.banner ids as not premium and 1234a as
            // premium.
            Assert.True(AdPlacement.IsPremiumAdUnit("test_client", "t4map1"));
            Assert.False(AdPlacement.IsPremiumAdUnit("test_client", "Image_320x50"));
            Assert.False(AdPlacement.IsPremiumAdUnit("my_app", "Contextual1"));
            Assert.False(AdPlacement.IsPremiumAdUnit("my_app", "tpan.banner"));
            Assert.False(AdPlacement.IsPremiumAdUnit("my_app", "12345"));
            Assert.False(AdPlacement.IsPremiumAdUnit("my_app", ""));
            Assert.True(AdPlacement.IsPremiumAdUnit("my_app", "1234a"));
        }

        [Fact]
        public void KeywordsOverTheLimitAreRefused()
        {
            AdPlacement placement = AdPlacement.CreateAdPlacement("Unit", AdType.PolymorphicAd, null, new AdPlacementSize(300, 250));
            placement.Keywords = new string('k', 256);
            // Exactly 256 characters is accepted and 257 throws; the failed set leaves the earlier
            // value in place.
            ArgumentException error = Assert.Throws<ArgumentException>(() => placement.Keywords = new string('k', 257));
            Assert.Equal("The keywords exceed the maximum length of 256 characters.", error.Message);
            Assert.Equal(new string('k', 256), placement.Keywords);
        }

        [Fact]
        public void RequestUrlCarriesModelTypesUserAndLocation()
        {
            AdManager.Initialize("url_app");
            AdManager.Current.UserId = "user1234";
            CultureInfo culture = CultureInfo.CurrentCulture;
            // German culture uses a comma as the decimal separator, so the loc check below shows
            // coordinates are formatted independently of culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // Banner with PolymorphicAd gives adm=1, adds polyad to cfmt and adds pm=1; the
                // user id is left out here even though it is set.
                string premium = RequestUrl("Banner", AdType.PolymorphicAd);
                Assert.Contains("&adm=1&cfmt=text,image,polyad&pm=1&sft=", premium);
                Assert.Contains("&loc=47.60620~-122.33210&", premium);
                Assert.DoesNotContain("user1234", premium);

                AdManager.Current.UserIdType = "ext";
                // The all-digit unit with AdType.Unknown gives adm=2 without polyad, and once
                // UserIdType is set the id is sent with idtp=ext.
                string contextual = RequestUrl("12345", AdType.Unknown);
                Assert.Contains("&adm=2&cfmt=text,image&sft=", contextual);
                Assert.Contains("&idtp=ext&uid=user1234&", contextual);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void UrlEncodeEscapesAllButLettersDigitsAndMarks()
        {
            // Space, slash and é are escaped in lowercase hex, with é as its two UTF-8 bytes c3
            // and a9; hyphen, underscore and dot stay as they are.
            Assert.Equal("a%20b%2fc%c3%a9-_.", Utilities.UrlEncode("a b/c\u00e9-_."));
            string plain = "Plain-text_1.0";
            // Assert.Same shows that input needing no escaping comes back as the same instance.
            Assert.Same(plain, Utilities.UrlEncode(plain));
        }

        /// <summary>
        /// Status -1 with a WebException's response is the live 404 path: LiveAdTests covers it.
        /// </summary>
        [Fact]
        public void HttpErrorsMapToNetworkFailureMessages()
        {
            // A real status puts its name and number in the message and ignores the exception; -1
            // takes the exception's message, and 200 with no exception gets a fixed text.
            AdException status = Utilities.MapHttpErrorToException(HttpStatusCode.NotFound, new IOException("reset"));
            Assert.Equal(AdErrorKind.NetworkConnectionFailure, status.ErrorCode);
            Assert.Equal("HTTP error status code: NotFound (404)", status.Message);

            Assert.Equal("reset", Utilities.MapHttpErrorToException((HttpStatusCode)(-1), new IOException("reset")).Message);
            Assert.Equal("got http 200--why no ad?", Utilities.MapHttpErrorToException(HttpStatusCode.OK, null).Message);
        }

        [Fact]
        public void DelimitedValuesAreJoinedByCommas()
        {
            StringBuilder buffer = new StringBuilder();
            // Each call appends the value and then a comma, so an empty value still adds a comma;
            // null throws.
            Utilities.AppendHttpDelimitedString(buffer, "a");
            Utilities.AppendHttpDelimitedString(buffer, "b");
            Utilities.AppendHttpDelimitedString(buffer, "");
            Assert.Equal("a,b,", buffer.ToString());
            Assert.Throws<ArgumentNullException>(() => Utilities.AppendHttpDelimitedString(buffer, null));
        }

        [Fact]
        public void ResponseBufferGrowsToFitOrIgnoresDataAtZeroLength()
        {
            HttpResponseData response = new HttpResponseData();
            // Appending 3 bytes to a 2-byte buffer grows it to fit all three, while a zero-length
            // buffer drops appended data and leaves Response null with length 0.
            response.CreateResponseBuffer(2);
            response.AppendResponseData(new byte[] { 1, 2, 3 }, 3);
            Assert.Equal(new byte[] { 1, 2, 3 }, response.Response);

            response.CreateResponseBuffer(0);
            response.AppendResponseData(new byte[] { 5 }, 1);
            Assert.Null(response.Response);
            Assert.Equal(0, response.CurrentResponseLength);
        }

        [Fact]
        public void RequestDataWithoutUrlIsRefused()
        {
            // Both an empty URL and null request data throw ArgumentException.
            ArgumentException error = Assert.Throws<ArgumentException>(() => new AsyncWebRequestWrapper(new HttpRequestData("")));
            Assert.Equal("The request data has no URL.", error.Message);
            Assert.Throws<ArgumentException>(() => new AsyncWebRequestWrapper(null));
        }

        [Fact]
        public void OverrideFileLinesAreNameValuePairs()
        {
            string file = Path.Combine(AdServerFixture.LocalFolder, "AdvertisingOverride.ini");
            Directory.CreateDirectory(AdServerFixture.LocalFolder);
            // The first line has no equals sign and is skipped, and spaces around both the name
            // and the value are trimmed; the finally block deletes the file so it does not remain
            // for other tests.
            File.WriteAllText(file, "no pair here\r\n   AdServerUrl  =  http://127.0.0.1:1/v3/Delivery/Placement\r\n");
            try
            {
                string serverUrl = null;
                new AdvertisingOverride().LookupServerUrl(value => serverUrl = value);
                Assert.Equal("http://127.0.0.1:1/v3/Delivery/Placement", serverUrl);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
