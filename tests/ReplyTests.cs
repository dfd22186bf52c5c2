/*
 * Passes reply strings to AdvertisementFactory.CreateFromResponse and checks either the
 * PolymorphicAd it builds or the exception it throws. Parse demands a PolymorphicAd, and Refusal
 * demands an AdException with InvalidServerResponse and returns its message. Expiration parsing on
 * Advertisement is checked against the clock.
 */
using System;
using Xunit;

namespace FenreVio.Shared.Tests
{
    public class ReplyTests
    {
        private static PolymorphicAd Parse(string reply)
        {
            return Assert.IsType<PolymorphicAd>(new AdvertisementFactory(new JsonWrapper()).CreateFromResponse(reply));
        }

        private static string Refusal(string reply)
        {
            AdException error = Assert.Throws<AdException>(() => Parse(reply));
            Assert.Equal(AdErrorKind.InvalidServerResponse, error.ErrorCode);
            return error.Message;
        }

        [Fact]
        public void FactoryRefusesRepliesWithoutAnAd()
        {
            Assert.Throws<ArgumentException>(() => Parse(""));
            // Truncated JSON gives ProtocolException, not AdException. Error replies come in two
            // shapes, adrsp with status err and a top-level err with m, and an err with no m gives
            // Unspecified Error.
            Assert.Equal("invalid json format in response", Assert.Throws<ProtocolException>(() => Parse("{\"adrsp\": ")).Message);
            Assert.Equal("No fill", Refusal("{\"adrsp\": {\"status\": \"err\", \"message\": \"No fill\"}}"));
            Assert.Equal("Old failure", Refusal("{\"err\": {\"m\": \"Old failure\"}}"));
            Assert.Equal("Unspecified Error", Refusal("{\"err\": {}}"));
            // Status ok with an empty rdr list is still refused, so a usable renderer entry is
            // required.
            Assert.Equal("invalid ad type returned", Assert.Throws<ProtocolException>(() => Parse("{\"adrsp\": {\"status\": \"ok\", \"rdr\": [], \"ad\": {}}}")).Message);
        }

        [Fact]
        public void RendererIsTheFirstWindowsCanvasUrl()
        {
            // The flash entry is skipped, and the first w8 entry wins over the later html5_w8; its
            // u is chosen over value. The ad and prm objects are written back compactly, with the
            // apostrophe left unescaped.
            PolymorphicAd ad = Parse("{\"rdr\": [{\"c\": \"flash\", \"u\": \"http://r/flash\"}, {\"c\": \"w8\", \"u\": \"http://r/u\", \"value\": \"http://r/value\"}, {\"c\": \"html5_w8\", \"u\": \"http://r/later\"}], \"ad\": {\"k\": \"it's\"}, \"prm\": {\"p\": 1}}");
            Assert.Equal("http://r/u", ad.RendererUrl);
            Assert.Equal("{\"k\":\"it's\"}", ad.AdParameters);
            Assert.Equal("{\"p\":1}", ad.PrmParameters);

            // Canvas names match regardless of case, value is used when u is absent, and
            // surrounding spaces are trimmed; a u of only spaces counts as no URL.
            Assert.Equal("http://r/value", Parse("{\"adrsp\": {\"rdr\": [{\"c\": \"HTML5_W8\", \"value\": \" http://r/value \"}], \"ad\": {}}}").RendererUrl);
            Assert.Equal("renderer URL is mandatory for a polymorphic ad", Refusal("{\"rdr\": [{\"c\": \"w8\", \"u\": \"  \"}], \"ad\": {}}"));
        }

        [Fact]
        public void ExpirationFallsBackToThirtyMinutes()
        {
            // Null, non-numeric, zero, overflowing and long.MaxValue inputs all fall back to
            // thirty minutes; the 29 to 30 range allows for time passing between the parse and the
            // check.
            foreach (string minutes in new[] { null, "soon", "0", "99999999999999999999", "9223372036854775807" })
            {
                Assert.InRange((Advertisement.ParseExpiration(minutes) - DateTime.UtcNow).TotalMinutes, 29, 30);
            }

            Assert.InRange((Advertisement.ParseExpiration("90") - DateTime.UtcNow).TotalMinutes, 89, 90);
        }
    }
}
