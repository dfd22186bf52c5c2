/*
 * xUnit tests of AdManager's one-time initialization and the length rules of its targeting
 * setters. Each test starts from Deinitialize, so no id carries over.
 */
using System;
using Xunit;

namespace FenreVio.Shared.Tests
{
    public class AdManagerTests
    {
        public AdManagerTests()
        {
            AdManager.Deinitialize();
        }

        [Fact]
        public void InitializeRefusesAnEmptyIdAndASecondId()
        {
            ArgumentException empty = Assert.Throws<ArgumentException>(() => AdManager.Initialize(""));
            Assert.Equal("An application id is required.", empty.Message);
            Assert.False(AdManager.IsInitialized);

            AdManager.Initialize("first_app");
            // Repeating the same id is accepted. Only a different id throws, and the first id
            // stays.
            AdManager.Initialize("first_app");
            Assert.Throws<InvalidOperationException>(() => AdManager.Initialize("second_app"));
            Assert.Equal("first_app", AdManager.Current.ApplicationId);
        }

        [Fact]
        public void TargetingRulesRefuseBadValuesAndKeepTheOldOnes()
        {
            AdManager.Initialize("rules_app");
            AdManager manager = AdManager.Current;

            manager.CountryOrRegion = "US";
            // The country must be exactly two characters, so both "USA" and "" throw and "US"
            // stays. Null clears it.
            Assert.Throws<ArgumentException>(() => manager.CountryOrRegion = "USA");
            Assert.Throws<ArgumentException>(() => manager.CountryOrRegion = "");
            Assert.Equal("US", manager.CountryOrRegion);
            manager.CountryOrRegion = null;
            Assert.Null(manager.CountryOrRegion);

            // The postal code takes up to 15 characters, the user id 4 to 256, and the user id
            // type up to 20. Each refused value leaves the last accepted one in place.
            manager.PostalCode = new string('1', 15);
            Assert.Throws<ArgumentException>(() => manager.PostalCode = new string('2', 16));
            Assert.Equal(new string('1', 15), manager.PostalCode);

            manager.UserId = "abcd";
            Assert.Throws<ArgumentException>(() => manager.UserId = "abc");
            manager.UserId = new string('u', 256);
            Assert.Throws<ArgumentException>(() => manager.UserId = new string('v', 257));
            Assert.Equal(new string('u', 256), manager.UserId);

            manager.UserIdType = new string('t', 20);
            Assert.Throws<ArgumentException>(() => manager.UserIdType = new string('x', 21));
            Assert.Equal(new string('t', 20), manager.UserIdType);
        }
    }
}
