/*
 * Keeps one process-wide ad configuration: a singleton AdManager that holds the application ID
 * plus the user's country, postal code, user ID and user ID type, which every ad placement draws
 * on. Initialize creates the instance on the first call and afterwards only checks the ID.
 * Deinitialize drops the instance, and Current hands it out or throws when none exists. One static
 * lock guards the singleton reference and every property read and write, and each setter checks
 * length before storing. Creating the instance also sets AdPlacement's test mode from the ID and
 * starts a server URL lookup that writes AdRequestFactory.AdServerUrl.
 */
using System;
using FenreVio.Shared;
using System.Globalization;

namespace FenreVio
{
    /// <summary>
    /// Ad system main manager. This should be initialized once for the
    /// application at a global level and then all AdPlacements must assume the
    /// same ApplicationId.
    /// </summary>
    internal sealed class AdManager
    {
        /// <summary>
        /// Static lock shared by Initialize, Deinitialize and every instance property accessor, so
        /// no two property writes can interleave.
        /// </summary>
        private static readonly object classLockObj = new object();

        /// <summary>
        /// The singleton. It is null before Initialize and after Deinitialize, which is what
        /// IsInitialized and Current test.
        /// </summary>
        private static AdManager current;

        /// <summary>
        /// Length limits enforced by the setters below. CountryOrRegion must have exactly the
        /// country length, and the user ID range is inclusive at both ends.
        /// </summary>
        private const int PostalCodeMaxLength = 15;
        private const int CountryOrRegionCodeMaxLength = 2;
        private const int UserIdMinLength = 4;
        private const int UserIdMaxLength = 256;
        private const int UserIdTypeMaxLength = 20;

        private string country;
        private string postalCode;
        private string userId;
        private string userIdType;

        /// <summary>
        /// Private, so instances come only through Initialize, which calls it while holding
        /// classLockObj. A null or empty ID throws before any static state such as TestMode is
        /// touched.
        /// </summary>
        private AdManager(string applicationId)
        {
            if (string.IsNullOrEmpty(applicationId))
            {
                throw new ArgumentException(ExceptionMessages.ApplicationIdIsRequired);
            }

            this.ApplicationId = applicationId;

            // The comparison ignores case, so "Test_Client" also turns test mode on. Any other ID
            // turns it off, because the flag is assigned either way.
            AdPlacement.TestMode = applicationId.Equals("test_client", StringComparison.OrdinalIgnoreCase);

            // This should be after setting the TestMode
            AdvertisingOverride advertisingOverride = new AdvertisingOverride();
            // The lookup hands the URL to a callback that overwrites a static on AdRequestFactory.
            // Deinitialize does not reset that static, so the URL stays in effect after it.
            advertisingOverride.LookupServerUrl(serverUrl => { AdRequestFactory.AdServerUrl = serverUrl; });
        }

        /// <summary>
        /// Repeating the call with an equal, case-sensitive ID does nothing, while a different ID
        /// throws InvalidOperationException. To switch IDs, call Deinitialize first.
        /// </summary>
        public static void Initialize(string applicationId)
        {
            lock (classLockObj)
            {
                if (current == null)
                {
                    current = new AdManager(applicationId);
                }
                else if (current.ApplicationId != applicationId)
                {
                    throw new InvalidOperationException(ExceptionMessages.AdMangerAlreadyInitialized);
                }
            }
        }

        /// <summary>
        /// After this, Current throws until Initialize runs again. The next instance starts with
        /// every user field null, because those fields live on the instance rather than in statics.
        /// </summary>
        public static void Deinitialize()
        {
            lock (classLockObj)
            {
                current = null;
            }
        }

        public static bool IsInitialized
        {
            get
            {
                return current != null;
            }
        }

        /// <summary>
        /// Gets the application ID.
        /// </summary>
        public string ApplicationId
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the current <see cref="AdManager"/> instance.
        /// </summary>
        public static AdManager Current
        {
            // Throws instead of returning null, so code that may run before setup should check
            // IsInitialized first, as AdControl.GetAd does.
            get
            {
                if (current == null)
                {
                    throw new InvalidOperationException(ExceptionMessages.AdManagerNotInitialized);
                }

                return current;
            }
        }

        /// <summary>
        /// Gets or sets the user's country--should be use:
        /// http://www.iso.org/iso/country_codes/iso_3166_code_lists/country_names_and_code_elements.htm
        /// </summary>
        /// <remarks>
        /// This value is shared across all ads sharing the same ApplicationId
        /// </remarks>
        public string CountryOrRegion
        {
            get
            {
                lock (classLockObj)
                {
                    return this.country;
                }
            }

            // Null clears the value. Any non-null string must be exactly two characters: "US" is
            // stored, while "USA" and even the empty string throw. This differs from the other
            // setters, which treat empty as null.
            set
            {
                lock (classLockObj)
                {
                    if ((value == null) ||
                        (value.Length == CountryOrRegionCodeMaxLength))
                    {
                        this.country = value;
                    }
                    else
                    {
                        throw new ArgumentException(
                            ExceptionMessages.CountryOrRegionLengthInvalid);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the user's postal code.
        /// </summary>
        /// <remarks>
        /// This value is shared across all ads sharing the same ApplicationId
        /// </remarks>
        public string PostalCode
        {
            get
            {
                lock (classLockObj)
                {
                    return this.postalCode;
                }
            }

            set
            {
                lock (classLockObj)
                {
                    // Null or empty clears the field. Otherwise up to 15 characters are kept, and
                    // a 16-character value throws with the limit formatted into the message in the
                    // current culture.
                    if (string.IsNullOrEmpty(value))
                    {
                        this.postalCode = null;
                    }
                    else
                    {
                        if (value.Length <= PostalCodeMaxLength)
                        {
                            this.postalCode = value;
                        }
                        else
                        {
                            throw new ArgumentException(
                                string.Format(
                                    CultureInfo.CurrentCulture,
                                    ExceptionMessages.PostalCodeExceedsMaxLength,
                                    PostalCodeMaxLength));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the user's userId.
        /// </summary>
        /// <remarks>
        /// This value is shared across all ads sharing the same ApplicationId
        /// </remarks>
        public string UserId
        {
            get
            {
                lock (classLockObj)
                {
                    return this.userId;
                }
            }

            set
            {
                lock (classLockObj)
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        this.userId = null;
                    }
                    else
                    {
                        // Inclusive range: "abc" (3 characters) throws, "abcd" (4) and a
                        // 256-character ID are stored, and a 257-character ID throws.
                        if (value.Length >= UserIdMinLength && 
                            value.Length <= UserIdMaxLength)
                        {
                            this.userId = value;
                        }
                        else
                        {
                            throw new ArgumentException(
                                "The UserId length is not within the allowed range (" + UserIdMinLength + "-" + UserIdMaxLength + ").");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the user's userIdType.
        /// </summary>
        /// <remarks>
        /// This value is shared across all ads sharing the same ApplicationId
        /// </remarks>
        public string UserIdType
        {
            get
            {
                lock (classLockObj)
                {
                    return this.userIdType;
                }
            }

            set
            {
                lock (classLockObj)
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        this.userIdType = null;
                    }
                    else
                    {
                        // Same empty-to-null rule as PostalCode, with a ceiling of 20 characters:
                        // 20 are stored, 21 throw.
                        if (value.Length <= UserIdTypeMaxLength)
                        {
                            this.userIdType = value;
                        }
                        else
                        {
                            throw new ArgumentException(
                                "The UserIdType length exceeds the maximum (" + UserIdTypeMaxLength + ").");
                        }
                    }
                }
            }
        }
    }
}
