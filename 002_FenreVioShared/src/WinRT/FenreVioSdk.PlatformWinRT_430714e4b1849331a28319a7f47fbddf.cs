/*
 * Adapts the shared ad placement for WinRT callers, including JavaScript ones whose unset strings
 * arrive as "null", "undefined" or empty and are stored as null. Callers set targeting properties
 * and call GetAd, which initializes the process-wide AdManager on first use, creates the shared
 * placement once, pushes targeting into it and into AdManager.Current, and then returns an ad that
 * is already ready or starts an asynchronous request. The request's result reaches AdCallback,
 * which only parks it under a lock; the caller must then call Ping, which hands the parked ad or
 * error to the AdRefreshed or ErrorOccurred handlers on the calling thread.
 */
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;

using FenreVio.Shared;

namespace FenreVio.Shared.WinRT
{
    /// <summary>
    /// Ad placement that requests ads through a shared ad placement and reports
    /// new ads and errors through its events.
    /// </summary>
    [global::Windows.Foundation.Metadata.Version(103612417)]
    [global::Windows.Foundation.Metadata.Activatable(103612417)]
    sealed partial class AdPlacementAdapter : IAdPlacementClass
    {
        /// <summary>
        /// Created by the first GetAd with the AdUnitId, Width and Height current at that moment;
        /// later changes to Width or Height do not reach it.
        /// </summary>
        private FenreVio.Shared.AdPlacement placement;
        private string applicationId;
        private string adUnitId;
        private string keywords;
        private string countryOrRegion;
        private string postalCode;
        private string userId;
        private string userIdType;
        /// <summary>
        /// Kept in -90..90 by the setter; when both it and longitude are 0, GetAd sends no
        /// location.
        /// </summary>
        private float latitude;
        private float longitude;
        private EventRegistrationTokenTable<TypedEventHandler<AdPlacementAdapter, AdEventArgsFactory>> adRefreshedTokenTable;
        private EventRegistrationTokenTable<TypedEventHandler<AdPlacementAdapter, AdErrorEventArgsFactory>> errorOccurredTokenTable;
        /// <summary>
        /// One-slot mailbox filled by AdCallback and emptied by Ping, both under tempLock; a second
        /// result arriving before Ping overwrites the first.
        /// </summary>
        private AdException tempException;
        private FenreVio.Shared.AdPlacement tempPlacement;
        private readonly object tempLock = new object();

        public AdPlacementAdapter()
        {
        }

        public event TypedEventHandler<AdPlacementAdapter, AdEventArgsFactory> AdRefreshed
        {
            add
            {
                // The WinRT event pattern: the token table is created lazily; outside a Windows
                // Runtime component build adding returns no token.
                EventRegistrationTokenTable<TypedEventHandler<AdPlacementAdapter, AdEventArgsFactory>>
                    .GetOrCreateEventRegistrationTokenTable(ref adRefreshedTokenTable)
                    .AddEventHandler(value);
            }
            remove
            {
                EventRegistrationTokenTable<TypedEventHandler<AdPlacementAdapter, AdEventArgsFactory>>
                    .GetOrCreateEventRegistrationTokenTable(ref adRefreshedTokenTable)
                    .RemoveEventHandler(value);
            }
        }

        public event TypedEventHandler<AdPlacementAdapter, AdErrorEventArgsFactory> ErrorOccurred
        {
            add
            {
                EventRegistrationTokenTable<TypedEventHandler<AdPlacementAdapter, AdErrorEventArgsFactory>>
                    .GetOrCreateEventRegistrationTokenTable(ref errorOccurredTokenTable)
                    .AddEventHandler(value);
            }
            remove
            {
                EventRegistrationTokenTable<TypedEventHandler<AdPlacementAdapter, AdErrorEventArgsFactory>>
                    .GetOrCreateEventRegistrationTokenTable(ref errorOccurredTokenTable)
                    .RemoveEventHandler(value);
            }
        }

        /// <summary>
        /// The first GetAd of any adapter initializes AdManager with this value; an adapter whose
        /// value differs after that gets an error event instead of an ad.
        /// </summary>
        public string ApplicationId
        {
            get
            {
                return applicationId ?? String.Empty;
            }
            set
            {
                applicationId = convertFromJavaScriptString(value);
            }
        }

        public string AdUnitId
        {
            get
            {
                return adUnitId ?? String.Empty;
            }
            set
            {
                // Once a non-null id is stored, only the same value may be set again: setting
                // "unit1" and then "unit2" throws, while setting "unit1" twice does not.
                if (adUnitId != null && adUnitId != value)
                {
                    throw new ArgumentException("ad control adUnitId may not be changed after initial setting (old=" + adUnitId + ", new=" + value + ")");
                }
                adUnitId = convertFromJavaScriptString(value);
            }
        }

        public string Keywords
        {
            get
            {
                return keywords ?? String.Empty;
            }
            set
            {
                keywords = convertFromJavaScriptString(value);
            }
        }

        public string CountryOrRegion
        {
            get
            {
                return countryOrRegion ?? String.Empty;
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
                return latitude;
            }
            set
            {
                // Out-of-range input is stored as 0 rather than rejected; for example 95 becomes
                // 0, which GetAd treats as no latitude.
                if (value >= -90f && value <= 90f)
                {
                    latitude = value;
                    return;
                }
                latitude = 0f;
            }
        }

        public float Longitude
        {
            get
            {
                return longitude;
            }
            set
            {
                // Same rule over -180..180: 200 is stored as 0.
                if (value >= -180f && value <= 180f)
                {
                    longitude = value;
                    return;
                }
                longitude = 0f;
            }
        }

        public string PostalCode
        {
            get
            {
                return postalCode ?? String.Empty;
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
                return userId ?? String.Empty;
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
                return userIdType ?? String.Empty;
            }
            set
            {
                userIdType = convertFromJavaScriptString(value);
            }
        }

        /// <summary>
        /// Width and Height are read only when GetAd first creates the placement.
        /// </summary>
        public int Width { get; set; }

        public int Height { get; set; }

        /// <summary>
        /// Returns the ad that is ready, or starts an ad request and returns null.
        /// Errors are reported through the ErrorOccurred event.
        /// </summary>
        public AdvertisementAdapter GetAd()
        {
            try
            {
                // AdManager is shared by all placements, so the first caller's ApplicationId wins
                // and a later mismatch is reported through ErrorOccurred rather than thrown.
                if (!AdManager.IsInitialized)
                {
                    AdManager.Initialize(ApplicationId);
                }
                else if (AdManager.Current.ApplicationId != ApplicationId)
                {
                    FireErrorEvent("all ad placements must have the same applicationId (current " + ApplicationId + ", previous " + AdManager.Current.ApplicationId + ")", AdErrorKind.Other.ToString());
                    return null;
                }

                if (placement == null)
                {
                    placement = FenreVio.Shared.AdPlacement.CreateAdPlacement(AdUnitId, AdType.PolymorphicAd, new NewAdSubscriber(AdCallback), new AdPlacementSize(Width, Height));
                }

                // Only non-empty settings are pushed, so emptying a setting later leaves the value
                // pushed earlier in the placement or in AdManager.
                if (!String.IsNullOrEmpty(keywords))
                {
                    placement.Keywords = keywords;
                }
                if (!String.IsNullOrEmpty(postalCode))
                {
                    // Postal code, country or region and the user id settings go to
                    // AdManager.Current and so apply to every placement, unlike keywords and
                    // location, which go to this placement.
                    AdManager.Current.PostalCode = postalCode;
                }
                if (!String.IsNullOrEmpty(countryOrRegion))
                {
                    AdManager.Current.CountryOrRegion = countryOrRegion;
                }
                if (!String.IsNullOrEmpty(userId))
                {
                    AdManager.Current.UserId = userId;
                }
                if (!String.IsNullOrEmpty(userIdType))
                {
                    AdManager.Current.UserIdType = userIdType;
                }

                // A location is sent only if at least one coordinate is non-zero; (0, 0), which
                // out-of-range input also produces, sends none.
                if (Latitude != 0f || Longitude != 0f)
                {
                    GeoLocation location = default(GeoLocation);
                    location.Latitude = Latitude;
                    location.Longitude = Longitude;
                    placement.Location = location;
                }

                // If the placement already holds an ad, it is wrapped and passed to InvalidateAd
                // before the wrapper is returned, and no request is started.
                IAdvertisement advertisement = placement.Advertisement;
                if (advertisement != null)
                {
                    AdvertisementAdapter adapter = new AdvertisementAdapter();
                    adapter.SharedAdvertisement = advertisement;
                    placement.InvalidateAd(advertisement);
                    return adapter;
                }

                // No ad yet: the request runs in the background and its result comes back through
                // AdCallback, to be delivered by a later Ping, while this call returns null.
                placement.StartAdRequestAsync();
            }
            catch (AdException adException)
            {
                // An AdException keeps its own error kind name as the code; any other exception is
                // reported as Other, so GetAd itself does not throw.
                FireErrorEvent(adException.Message, adException.ErrorCode.ToString());
            }
            catch (Exception exception)
            {
                FireErrorEvent(exception.Message, AdErrorKind.Other.ToString());
            }
            return null;
        }

        private string convertFromJavaScriptString(string jsString)
        {
            // JavaScript callers can pass the literal strings "null" or "undefined"; these and the
            // empty string become null, so the getters return "", for example UserId = "undefined"
            // reads back as "".
            if (jsString == "null" || jsString == "undefined" || jsString == String.Empty)
            {
                return null;
            }
            return jsString;
        }

        private void FireErrorEvent(string msg, string errorCode)
        {
            AdErrorEventArgsFactory args = new AdErrorEventArgsFactory();
            args.ErrorMessage = msg;
            args.ErrorCode = errorCode;

            // The invocation list may be null when no handler is registered, and the error is then
            // dropped; handlers run synchronously on the calling thread.
            var handler = EventRegistrationTokenTable<TypedEventHandler<AdPlacementAdapter, AdErrorEventArgsFactory>>
                .GetOrCreateEventRegistrationTokenTable(ref errorOccurredTokenTable)
                .InvocationList;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        private void AdCallback(FenreVio.Shared.AdPlacement adPlacement, AdException exception)
        {
            // Runs on whatever thread the shared placement uses for its callback, so it only
            // stores the result; the lock pairs with the swap in Ping.
            lock (tempLock)
            {
                tempException = exception;
                tempPlacement = adPlacement;
            }
        }

        /// <summary>Delivers a pending ad or error to the event handlers.</summary>
        public void Ping()
        {
            // The unlocked check lets an idle Ping return cheaply; the lock below takes and clears
            // both slots together, so each result is delivered at most once.
            if (tempPlacement != null || tempException != null)
            {
                AdException exception;
                FenreVio.Shared.AdPlacement readyPlacement;
                lock (tempLock)
                {
                    exception = tempException;
                    tempException = null;
                    readyPlacement = tempPlacement;
                    tempPlacement = null;
                }

                // An error wins: if both slots were filled, the placement is cleared without an
                // AdRefreshed event.
                if (exception != null)
                {
                    FireErrorEvent(exception.Message, exception.ErrorCode.ToString());
                    return;
                }

                var handler = EventRegistrationTokenTable<TypedEventHandler<AdPlacementAdapter, AdEventArgsFactory>>
                    .GetOrCreateEventRegistrationTokenTable(ref adRefreshedTokenTable)
                    .InvocationList;
                // With no AdRefreshed handler the taken result is discarded, since the slots are
                // already cleared.
                if (handler != null)
                {
                    AdvertisementAdapter adapter = new AdvertisementAdapter();
                    // The ad is read from the placement now, at Ping time, not when the callback
                    // arrived.
                    adapter.SharedAdvertisement = readyPlacement.Advertisement;
                    AdEventArgsFactory args = new AdEventArgsFactory();
                    args.Ad = adapter;
                    handler(this, args);
                }
            }
        }
    }
}
