/*
 * AdControl lets script-facing callers request ads. It collects settings as strings, maps
 * JavaScript "null", "undefined" and empty values to null, and passes them on when GetAd runs. On
 * first use GetAd initializes the AdManager singleton with this control's ApplicationId and
 * creates one AdPlacement. It copies keywords and location to the placement and user details to
 * AdManager, then either returns an ad that is ready at once or starts an asynchronous request.
 * That request's result reaches AdCallback, which only stores it under tempLock; Ping must be
 * called afterwards to raise AdRefreshed or ErrorOccurred.
 */
using Windows.Foundation;
using Windows.Foundation.Metadata;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using FenreVio.Shared;
using System.Runtime.InteropServices.WindowsRuntime;

namespace FenreVio.Shared.WinRT
{
    [Activatable(0x065D0002)]
    [Version(0x065D0002)]
    internal sealed partial class AdControl : IAdPlacementClass
    {
        #region Events

        /// <summary>
        /// Handlers stored here are invoked only from Ping, never directly when the asynchronous
        /// request completes.
        /// </summary>
        public event TypedEventHandler<AdControl, AdRefreshedEventArgs> AdRefreshed
        {
            // The token table keeps the handlers; outside a Windows Runtime component build the add
            // accessor hands back no token.
            add { adRefreshedHandlers.AddEventHandler(value); }
            remove { adRefreshedHandlers.RemoveEventHandler(value); }
        }

        /// <summary>
        /// Handlers here receive every GetAd failure and every exception delivered through
        /// AdCallback. When no handler is registered, those errors are dropped.
        /// </summary>
        public event TypedEventHandler<AdControl, AdErrorEventArgs> ErrorOccurred
        {
            add
            {
                errorOccurredHandlers.AddEventHandler(value);
            }
            remove
            {
                errorOccurredHandlers.RemoveEventHandler(value);
            }
        }

        #endregion Events

        #region Properties

        /// <summary>
        /// There is no property based property so this has to use backing fields.
        /// </summary>
        public string ApplicationId
        {
            get
            {
                // An unset ID reads as an empty string, so GetAd with no ID passes "" to
                // AdManager.Initialize. Its constructor throws, and the catch in GetAd turns that
                // into an ErrorOccurred event.
                return this.applicationId ?? string.Empty;
            }

            set
            {
                this.applicationId = convertFromJavaScriptString(value);
            }
        }

        public string AdUnitId
        {
            get
            {
                return this.adUnitId ?? string.Empty;
            }

            set
            {
                // Compares the raw incoming value, before conversion, with the stored one. After
                // "abc", setting "abc" again passes, but "xyz", "null" or "" throws. While the
                // stored value is still null (never set, or set to "undefined"), any value is
                // accepted.
                if (this.adUnitId != null && this.adUnitId != value)
                {
                    throw new System.ArgumentException("ad control adUnitId may not be changed after initial setting (old=" + this.adUnitId + ", new=" + value + ")");
                }

                this.adUnitId = this.convertFromJavaScriptString(value);
            }
        }

        public string Keywords
        {
            get
            {
                return this.keywords ?? string.Empty;
            }

            set
            {
                this.keywords = this.convertFromJavaScriptString(value);
            }
        }

        public string CountryOrRegion
        {
            get
            {
                return countryOrRegion ?? string.Empty;
            }

            set
            {
                countryOrRegion = convertFromJavaScriptString(value);
            }
        }

        public float Latitude
        {
            get
            {
                return this.latitude;
            }

            set
            {
                // Out-of-range input is replaced by 0 rather than rejected. NaN fails both
                // comparisons and also becomes 0, and 95 is stored as 0.
                if (value >= -90.0f && value <= 90.0f)
                {
                    this.latitude = value;
                }
                else
                {
                    this.latitude = 0.0f;
                }
            }
        }

        /// <summary>
        /// Same coercion as Latitude with a ±180 range. A 0,0 pair means GetAd sends no location.
        /// </summary>
        public float Longitude
        {
            get
            {
                return this.longitude;
            }

            set
            {
                if (value >= -180.0f && value <= 180.0f)
                {
                    this.longitude = value;
                }
                else
                {
                    this.longitude = 0.0f;
                }
            }
        }

        public string PostalCode
        {
            get
            {
                return postalCode ?? string.Empty;
            }

            set
            {
                postalCode = convertFromJavaScriptString(value);
            }
        }

        public string UserId
        {
            get
            {
                return userId ?? string.Empty;
            }

            set
            {
                userId = convertFromJavaScriptString(value);
            }
        }

        public string UserIdType
        {
            get
            {
                return userIdType ?? string.Empty;
            }

            set
            {
                userIdType = convertFromJavaScriptString(value);
            }
        }

        /// <summary>
        /// Read only when GetAd first creates the placement, so later changes to Width or Height do
        /// not resize the existing placement.
        /// </summary>
        public int Width { get; set; }

        public int Height { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns a wrapper only when the placement already holds a ready ad. It returns null both
        /// when it starts an asynchronous request and when it reports an error, so callers tell the
        /// two apart by which event follows.
        /// </summary>
        public AdvertisementWrapper GetAd()
        {
            try
            {
                if (!AdManager.IsInitialized)
                {
                    AdManager.Initialize(this.ApplicationId);
                }
                else if (AdManager.Current.ApplicationId != this.ApplicationId)
                {
                    // The singleton cannot be re-initialized with a second ID, so the request is
                    // refused here instead of letting Initialize throw.
                    this.FireErrorEvent("all ad placements must have the same applicationId (current " + this.ApplicationId + ", previous " + AdManager.Current.ApplicationId + ")", ErrorCode.Other.ToString());
                    return null;
                }

                if (this.placement == null)
                {
                    // Created once per control, so AdUnitId, the size and the AdCallback
                    // registration are fixed from here on.
                    this.placement = FenreVio.Shared.AdPlacement.CreateAdPlacement(AdUnitId, AdType.PolymorphicAd, AdCallback, new AdPlacementSize(Width, Height));
                }

                // Only non-empty values are pushed, so clearing Keywords or any user field on the
                // control leaves the earlier value in place on the placement or on AdManager.
                if (!string.IsNullOrEmpty(this.keywords))
                {
                    this.placement.Keywords = this.keywords;
                }

                // AdManager setters check their input and may throw ArgumentException, for example
                // for a three-letter country. The catch below reports it, the later settings and
                // the ad request are skipped, and values already pushed stay.
                if (!string.IsNullOrEmpty(this.postalCode))
                {
                    AdManager.Current.PostalCode = this.postalCode;
                }

                if (!string.IsNullOrEmpty(this.countryOrRegion))
                {
                    AdManager.Current.CountryOrRegion = this.countryOrRegion;
                }

                if (!string.IsNullOrEmpty(this.userId))
                {
                    AdManager.Current.UserId = this.userId;
                }

                if (!string.IsNullOrEmpty(this.userIdType))
                {
                    AdManager.Current.UserIdType = this.userIdType;
                }

                // Both coordinates at 0 count as unset, so a real location exactly at 0,0 is never
                // sent.
                if (this.Latitude != 0.0f || this.Longitude != 0.0f)
                {
                    this.placement.Location = new GeoLocation() { Latitude = this.Latitude, Longitude = this.Longitude };
                }

                // Read once into a local, so the null check and the wrapper use the same object.
                IAdvertisement newAdvertisement = placement.Advertisement;
                if (newAdvertisement != null)
                {
                    // a synchronously created Windows Phone ad was available
                    // we will create the ad wrapper, invalidate the ad and return the wrapper
                    // No ad refresh event will be fired.
                    AdvertisementWrapper ad = new AdvertisementWrapper();
                    // The wrapper keeps its own reference to the ad, which the InvalidateAd call
                    // on the placement cannot reassign.
                    ad.SharedAdvertisement = newAdvertisement;

                    // let's get a new ad into the cache for next time
                    placement.InvalidateAd(newAdvertisement);
                    return ad;
                }
                else
                {
                    // no synchronously created ad was available, so start the ad request going async
                    // the result will fire the refresh event
                    this.placement.StartAdRequestAsync();
                }
            }
            catch (AdException e)
            {
                // let caller respond to event
                this.FireErrorEvent(e.Message, e.ErrorCode.ToString());
            }
            catch (System.Exception e)
            {
                // let caller respond to event
                this.FireErrorEvent(e.Message, ErrorCode.Other.ToString());
            }
            // Reached after the asynchronous request has started or after FireErrorEvent has
            // reported an error.
            return null;
        }

        #endregion Methods

        # region events

        /// <summary>
        /// Case-sensitive: "null", "undefined" and "" become null, "NULL" is kept as text, and a
        /// real null passes through unchanged.
        /// </summary>
        private string convertFromJavaScriptString(string jsString)
        {
            if (jsString == "null" ||
                jsString == "undefined" ||
                jsString == string.Empty)
            {
                return null;
            }

            return jsString;
        }

        /// <summary>
        /// Raises ErrorOccurred synchronously on the calling thread. With no handlers registered,
        /// InvocationList is null and the error is discarded.
        /// </summary>
        private void FireErrorEvent(string msg, string errorCode)
        {
            AdErrorEventArgs ad = new AdErrorEventArgs();
            ad.ErrorMessage = msg;
            ad.ErrorCode = errorCode;
            if (errorOccurredHandlers.InvocationList != null)
            {
                errorOccurredHandlers.InvocationList(this, ad);
            }
        }

        /// <summary>
        /// Passed to CreateAdPlacement, so it only records the result under tempLock. A second call
        /// before Ping overwrites the first, leaving at most one pending result.
        /// </summary>
        private void AdCallback(FenreVio.Shared.AdPlacement placement, AdException exception)
        {
            lock (this.tempLock)
            {
                tempException = exception;
                tempPlacement = placement;
            }
        }

        public void Ping()
        {
            // A cheap unlocked check comes first. The fields are then read and cleared together
            // under tempLock, so each result is delivered at most once.
            if (tempPlacement != null || tempException != null)
            {
                AdException exception;
                FenreVio.Shared.AdPlacement placement;
                lock (this.tempLock)
                {
                    exception = tempException;
                    tempException = null;
                    placement = tempPlacement;
                    tempPlacement = null;
                }

                // An exception takes precedence, and the placement that came with it is ignored.
                if (exception != null)
                {
                    this.FireErrorEvent(exception.Message, exception.ErrorCode.ToString());
                }
                else
                {
                    // With no AdRefreshed handlers the result is still consumed, because the
                    // pending fields were cleared above.
                    if (this.adRefreshedHandlers.InvocationList != null)
                    {
                        AdvertisementWrapper advertisement = new AdvertisementWrapper();
                        advertisement.SharedAdvertisement = placement.Advertisement;
                        AdRefreshedEventArgs ad = new AdRefreshedEventArgs();
                        ad.Ad = advertisement;
                        this.adRefreshedHandlers.InvocationList(this, ad);
                    }
                }
            }
        }

        /// <summary>
        /// Created lazily by the first GetAd and reused by every later call on this control.
        /// </summary>
        private FenreVio.Shared.AdPlacement placement;
        private System.Runtime.InteropServices.WindowsRuntime.EventRegistrationTokenTable<TypedEventHandler<AdControl, AdRefreshedEventArgs>> adRefreshedHandlers = new System.Runtime.InteropServices.WindowsRuntime.EventRegistrationTokenTable<TypedEventHandler<AdControl, AdRefreshedEventArgs>>();
        private System.Runtime.InteropServices.WindowsRuntime.EventRegistrationTokenTable<TypedEventHandler<AdControl, AdErrorEventArgs>> errorOccurredHandlers = new System.Runtime.InteropServices.WindowsRuntime.EventRegistrationTokenTable<TypedEventHandler<AdControl, AdErrorEventArgs>>();
        private string applicationId;
        private string adUnitId;
        private string keywords;
        private string countryOrRegion;
        private string postalCode;
        private string userId;
        private string userIdType;
        float latitude;
        float longitude;

        /// <summary>
        /// Pending result written by AdCallback and drained by Ping. Both this field and
        /// tempPlacement are read and written under tempLock.
        /// </summary>
        AdException tempException;
        FenreVio.Shared.AdPlacement tempPlacement;
        /// <summary>
        /// Per-instance lock, so each control queues its results independently.
        /// </summary>
        readonly object tempLock = new object();
        
        #endregion // events
    }
}
