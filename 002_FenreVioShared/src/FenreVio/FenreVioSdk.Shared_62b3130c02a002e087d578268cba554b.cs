using System;
using System.Globalization;
using Windows.UI.ViewManagement;
using FenreVio.Shared;

namespace FenreVio
{
    /// <summary>
    /// Holds the application id and the targeting values (country or region,
    /// postal code, user id and user id type) used by all ad placements.
    /// Initialize must be called before Current is used.
    /// </summary>
    sealed class AdManager
    {
        /// <summary>
        /// The single shared instance. It is created, replaced and cleared only under classLockObj.
        /// </summary>
        private static AdManager current;
        private string country;

        // Data validation rules
        // Postal code: If "null", which means its not used
        //              Otherwise: 15 chars or less
        private const Int32 PostalCodeMaxLength = 15;
        // Country or region code: If "null", which means its not used, otherwise 2 chars exactly
        private const Int32 CountryOrRegionCodeMaxLength = 2;
        // User id: If "null", which means its not used,
        //          Otherwise: 4 <= length <= 256
        private const Int32 UserIdMinLength = 4;
        private const Int32 UserIdMaxLength = 256;
        // User id type: If "null", which means its not used
        //               Otherwise: 20 chars or less
        private const Int32 UserIdTypeMaxLength = 20;

        private string postalCode;
        private string userId;
        private string userIdType;
        private static readonly Object classLockObj = new Object();
        /// <summary>
        /// An empty application id throws. The id "test_client" (any case) turns on test mode for
        /// all placements.
        /// </summary>
        private AdManager(string applicationId)
        {
            if (String.IsNullOrEmpty(applicationId))
            {
                throw new ArgumentException(ExceptionMessages.ApplicationIdIsRequired);
            }

            this.ApplicationId = applicationId;
            AdPlacement.TestMode = applicationId.Equals("test_client", StringComparison.OrdinalIgnoreCase);

            // start background fetch of server override url 
            AdvertisingOverride ao = new AdvertisingOverride();
            // The server URL lookup runs in the background. Until its callback runs, requests use
            // whatever AdRequestFactory.AdServerUrl already holds.
            ao.LookupServerUrl((value) =>
            {
                AdRequestFactory.AdServerUrl = value;
            });
        }

        /// <summary>
        /// Initialize creates the AdManager instance. Initialize can be called more
        /// than once, but the applicationId of every call should be equal.
        /// </summary>
        /// <param name="applicationId">application id string</param>
        public static void Initialize(string applicationId)
        {
            lock (classLockObj)
            {
                // A second call with the same id does nothing. A call with a different id throws,
                // unless Deinitialize ran first.
                if (AdManager.current == null)
                {
                    AdManager.current = new AdManager(applicationId);
                }
                else if (AdManager.current.ApplicationId != applicationId)
                {
                    throw new InvalidOperationException(ExceptionMessages.AdMangerAlreadyInitialized);
                }
            }
        }

        public static void Deinitialize()
        {
            lock (classLockObj)
            {
                AdManager.current = null;
            }
        }

        public static bool IsInitialized
        {
            get
            {
                return (AdManager.current != null);
            }
        }

        public string ApplicationId
        {
            get;
            private set;
        }

        /// <summary>
        /// Reads the field without the lock, so a Deinitialize on another thread can make this
        /// throw.
        /// </summary>
        public static AdManager Current
        {
            get
            {
                if (AdManager.current == null)
                {
                    throw new InvalidOperationException(ExceptionMessages.AdManagerNotInitialized);
                }
                return AdManager.current;
            }
        }

        public string CountryOrRegion
        {
            get
            {
                lock (classLockObj)
                {
                    return this.country;
                }
            }
            set
            {
                lock (classLockObj)
                {
                    // Null clears the value. Any other value must be exactly 2 characters, so an
                    // empty string throws here, while the other setters treat empty as null.
                    if (value == null || value.Length == CountryOrRegionCodeMaxLength)
                    {
                        this.country = value;
                    }
                    else
                    {
                        throw new ArgumentException(ExceptionMessages.CountryOrRegionLengthInvalid);
                    }
                }
            }
        }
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
                    // Null or empty clears the postal code. Longer than 15 characters throws.
                    if (String.IsNullOrEmpty(value))
                    {
                        this.postalCode = null;
                    }
                    else if (value.Length > PostalCodeMaxLength)
                    {
                        throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, ExceptionMessages.PostalCodeExceedsMaxLength, PostalCodeMaxLength));
                    }
                    else
                    {
                        this.postalCode = value;
                    }
                }
            }
        }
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
                    // Null or empty clears the id. Otherwise the length must be 4 to 256, so "abc"
                    // throws.
                    if (String.IsNullOrEmpty(value))
                    {
                        this.userId = null;
                    }
                    else if (value.Length < UserIdMinLength || value.Length > UserIdMaxLength)
                    {
                        throw new ArgumentException("The UserId length is not within the allowed range (" + UserIdMinLength + "-" + UserIdMaxLength + ").");
                    }
                    else
                    {
                        this.userId = value;
                    }
                }
            }
        }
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
                    // Null or empty clears the type. Longer than 20 characters throws.
                    if (String.IsNullOrEmpty(value))
                    {
                        this.userIdType = null;
                    }
                    else if (value.Length > UserIdTypeMaxLength)
                    {
                        throw new ArgumentException("The UserIdType length exceeds the maximum (" + UserIdTypeMaxLength + ").");
                    }
                    else
                    {
                        this.userIdType = value;
                    }
                }
            }
        }
    }
}
