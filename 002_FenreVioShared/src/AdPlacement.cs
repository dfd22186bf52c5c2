using FenreVio;
using System;
using System.Globalization;
using System.Text;
using System.Threading.Tasks;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Store;

using Windows.Security.Authentication.OnlineId;
using Windows.Storage;
using Windows.System.Profile;

namespace FenreVio.Shared
{
    internal class AdPlacement
    {
        public const string TestApplicationId = "test_client";
        public const int KeywordMaxLength = 256;
        public const int LocaleLength = 5;
        public const int MonthMinValue = 1;
        public const int MonthMaxValue = 12;
        public const int YearMaxValue = 9999;
        public const int YearMinValue = 1900;

        private const string OnlineIdAdService = "ads.basic";
        private const string OnlineIdTicketPolicy = "DELEGATION";
        private const uint HResultNoNetwork = 0x800704CF;

        private static readonly string TestDisplayAdUnit300x75 = "T4MAP1";

        private static readonly string[] TestPremiumAdUnits = { TestDisplayAdUnit300x75 };
        private static readonly object classLockObj = new object();

        private readonly object instanceLockObj = new object();
        private static string anid;
        private static string deviceId;
        private static string locale;
        private static string storeAppId;
        private static bool wlidTicketLookupAttempted = false;

        private GeoLocation location;
        private string keywords;
        private readonly string adUnitId;
        private readonly AdType adTypes;
        private NewAdSubscriber subscriber;
        protected IWebRequestWrapper webRequestWrapper;

        private IAdvertisement currentAd;
        protected IAdvertisement CurrentAd
        {
            get
            {
                return currentAd;
            }
            set
            {
                // The previous ad is closed whenever it is replaced by a different one, including
                // replacement with null, so every path that swaps ads releases the old one here.
                var oldAd = currentAd;
                currentAd = value;
                if (oldAd != null && oldAd != currentAd)
                {
                    oldAd.Close();
                }
            }
        }

        protected bool isDownloadingAd;
        private bool closed;

        public const string StorageRootDirectory = "AdData";

        public const string DeviceIdFileName = "adDevId.txt";


        public AdPlacementSize adSize;

        protected AdPlacement(string adUnitId, AdType adTypes, NewAdSubscriber subscriber, AdPlacementSize adSize)
        {
            this.adUnitId = adUnitId;
            this.adTypes = adTypes;
            this.subscriber = subscriber;
            this.adSize = adSize;
        }
        internal static string Locale
        {
            get
            {
                lock (classLockObj)
                {
                    if (locale == null)
                    {
                        locale = GetLocaleFromThread();
                    }
                    return locale;
                }
            }
        }
        internal static string DeviceId
        {
            get { return deviceId; }
        }


        public static bool TestMode
        {
            get
            {
                lock (classLockObj)
                {
                    return "https://adserver-test.example/v3/Delivery/Placement".Equals(AdRequestFactory.AdServerUrl, StringComparison.OrdinalIgnoreCase);
                }
            }
            set
            {
                lock (classLockObj)
                {
                    AdRequestFactory.AdServerUrl = value ? "https://adserver-test.example/v3/Delivery/Placement" : "https://adserver.example/v3/Delivery/Placement";
                }
            }
        }

        public IAdvertisement Advertisement
        {
            get
            {
                // Return null if the placement is closed or if the selected ad has expired
                return (closed || this.CurrentAd == null || this.CurrentAd.Expired) ? null : this.CurrentAd;
            }
        }

        public GeoLocation Location
        {
            get
            {
                lock (instanceLockObj)
                {
                    return location;
                }
            }
            set
            {
                lock (instanceLockObj)
                {
                    location = value;
                }
            }
        }

        public string Keywords
        {
            get
            {
                return keywords;
            }
            set
            {
                // The length check happens before normalizing; null and the empty string are both
                // stored as null, meaning no keywords.
                if (value != null && value.Length > KeywordMaxLength)
                {
                    throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, ExceptionMessages.KeywordsExceedMaxLength, KeywordMaxLength));
                }

                keywords = string.IsNullOrEmpty(value) ? null : value;
            }
        }

        public string AdUnitId
        {
            get
            {
                return adUnitId;
            }
        }

        internal bool IsPremiumInventory
        {
            get
            {
                string applicationId = AdManager.IsInitialized ? AdManager.Current.ApplicationId : null;
                return IsPremiumAdUnit(applicationId, this.adUnitId);
            }
        }

      
        public AdType AdTypes
        {
            get
            {
                return adTypes;
            }
        }

        public static AdPlacement CreateAdPlacement(string adUnitId, AdType adTypes, NewAdSubscriber subscriber, AdPlacementSize adSize)
        {
            return new AdPlacement(adUnitId, adTypes, subscriber, adSize);
        }

        public void InvalidateAd(IAdvertisement ad)
        {
            if (ad == null)
            {
                throw new ArgumentNullException("ad");
            }

            lock (instanceLockObj)
            {
                // If the ad that was invalidated is the current ad, remove it from the placement
                if (CurrentAd == ad)
                {
                    // Close is called here and again through the setter below when it sets null,
                    // so the ad may be closed twice.
                    CurrentAd.Close();
                    CurrentAd = null;
                }
            }
        }

        public void Close()
        {
            lock (instanceLockObj)
            {
                // Mark the placement as closed and cancel any pending ad requests/downloads
                closed = true;
                try
                {
                    if (webRequestWrapper != null)
                    {
                        webRequestWrapper.Cancel();
                    }

                    if (CurrentAd != null)
                    {
                        CurrentAd.Close();
                    }
                }
                finally
                {
                    // Runs even if cancelling or closing throws, so a closed placement keeps no
                    // reference to a request or an ad.
                    webRequestWrapper = null;
                    CurrentAd = null;
                }
            }
        }

        public void Resize(AdPlacementSize size)
        {
            // Do nothing if the requested size has not actually changed
            if (adSize.Equals(size))
            {
                return;
            }

            IWebRequestWrapper requestWrapper = null;
            lock (instanceLockObj)
            {
                adSize = size;
                // The pending request is detached under the lock but cancelled outside it; because
                // the field is already null, a late completion from it fails the reference check
                // in AdRequestComplete.
                requestWrapper = webRequestWrapper;
                webRequestWrapper = null;
                isDownloadingAd = false;
            }

            // If an ad request is currently in progress, cancel it
            // so that a new one will be submitted
            if (requestWrapper != null)
            {
                requestWrapper.Cancel();
            }

            // Start of a new ad request
            StartAdRequestAsync();
        }

        internal static bool IsPremiumAdUnit(string applicationId, string adUnitId)
        {
            // With the test application id, only the listed test units count as premium and the
            // match ignores case; for example T4MAP1 and t4map1 both match.
            if (applicationId == TestApplicationId)
            {
                foreach (string testPremiumAdUnit in TestPremiumAdUnits)
                {
                    if (testPremiumAdUnit.Equals(adUnitId, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
                return false;
            }
            else if (!string.IsNullOrEmpty(adUnitId))
            {
                // For other applications, ids containing these markers are never premium; any
                // remaining id with at least one non-digit character is premium, while an
                // all-digit, null or empty id is not.
                if (adUnitId.Contains("Contextual") || adUnitId.Contains("tpan."))
                {
                    return false;
                }

                foreach (char c in adUnitId)
                {
                    if (!char.IsDigit(c))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        protected virtual IWebRequestWrapper CreateWebRequestWrapper(HttpRequestData httpRequestData)
        {
            return new AsyncWebRequestWrapper(httpRequestData);
        }

        protected virtual IAdvertisement CreateAdvertisement(byte[] bytes)
        {
            IAdvertisementFactory factory = new AdvertisementFactory(new JsonWrapper());
            // Decodes the whole response body as UTF-8 before handing it to the factory.
            return factory.CreateFromResponse(Encoding.UTF8.GetString(bytes, 0, bytes.Length));
        }

        /// <summary>
        /// Load from storage, if possible and create a new device id, if required
        /// </summary>
        /// <returns></returns>
        private static async Task<string> InitDeviceId()
        {
            if (deviceId == null)
            {
                string id = await ReadDeviceIdFromStorage();
                if (string.IsNullOrEmpty(id))
                {
                    id = await CreateDeviceIdAndWriteToStorage();
                }
                // The check-then-set is not locked, so two concurrent first requests may each
                // create a new id; the later assignment wins for this process.
                deviceId = id;
            }
            return deviceId;
        }

        /// <summary>
        /// Read locally cached device id if previously created
        /// </summary>
        /// <returns></returns>
        private static async Task<string> ReadDeviceIdFromStorage()
        {
            string deviceId = null;

            try
            {
                deviceId = await StorageUtils.ReadText(ApplicationData.Current.LocalFolder,
                    DeviceIdFileName);
                if (!string.IsNullOrEmpty(deviceId))
                {
                    // to make sure that the stored value is a valid GUID
                    try
                    {
                        // Only a value that parses as a GUID is reused; anything else counts as
                        // missing and a fresh id is created and written.
                        new Guid(deviceId);
                    }
                    catch (Exception)
                    {
                        deviceId = null;
                    }
                }
            }
            catch (StorageException)
            {
                deviceId = null;
            }

            return deviceId;
        }

        /// <summary>
        /// Create new device id and store it in device storage
        /// </summary>
        /// <returns></returns>
        private static async Task<string> CreateDeviceIdAndWriteToStorage()
        {
            string deviceId = Guid.NewGuid().ToString();

            try
            {
                await StorageUtils.WriteText(ApplicationData.Current.LocalFolder,
                    DeviceIdFileName, deviceId);
            }
            catch (StorageException)
            {
            }

            return deviceId;
        }

        /// <summary>
        /// Attempt to retreive a WLID ticket if supported by the device.
        /// </summary>
        /// <returns></returns>
        private async Task<string> InitWlidTicket()
        {
            if (!wlidTicketLookupAttempted)
            {
                try
                {
                    // Attempt to retrieve a WLID ticket
                    var OnlineIdAuthenticator = new OnlineIdAuthenticator();
                    OnlineIdServiceTicketRequest ticketRequest = new OnlineIdServiceTicketRequest(OnlineIdAdService, OnlineIdTicketPolicy);
                    var requests = new OnlineIdServiceTicketRequest[] { ticketRequest };
                    // DoNotPrompt keeps the lookup silent: if no signed-in account can supply a
                    // ticket, the call fails or returns none instead of showing a sign-in prompt.
                    var userIdentity = await OnlineIdAuthenticator.AuthenticateUserAsync(requests, CredentialPromptType.DoNotPrompt);
                    if (userIdentity.Tickets.Count > 0)
                    {
                        WlidTicket = userIdentity.Tickets[0].Value;
                    }
                    wlidTicketLookupAttempted = true; // don't retry
                }
                catch (System.Exception ex)
                {
                    int hresult = ex.HResult;
                    // A lookup that fails only for lack of connectivity leaves the attempted flag
                    // unset, so a later request tries again; any other failure, or a lookup with
                    // no tickets, is never retried for the rest of the process.
                    int WLID_E_NO_CONNECTIVITY = -2147023665;
                    if (hresult != WLID_E_NO_CONNECTIVITY)
                    {
                        wlidTicketLookupAttempted = true; // don't retry unless internet connectivity is the issue
                    }
                }
            }
            return WlidTicket;
        }


        /// <summary>
        /// Get the current culture from the thread.
        /// Returns a string containing just the language and country codes.
        /// </summary>
        /// <returns>A 5 character string containing language and country codes.</returns>
        private static String GetLocaleFromThread()
        {
            string retValue = CultureInfo.CurrentCulture.ToString();
            // Any culture name that is not exactly five characters, such as a neutral culture like
            // "en", yields null, so only names of the form "en-US" are sent.
            return (retValue != null && retValue.Length != LocaleLength) ? null : retValue;
        }

        public static string ANID
        {
            get
            {
                if (anid == null)
                {
                    anid = GetANIDFromOS();
                }
                return anid;
            }
        }

        public static string StoreAppId
        {
            get
            {
                lock (classLockObj)
                {
                    if (storeAppId == null)
                    {
                        Guid appId = CurrentApp.AppId;
                        // An empty store app id is not cached, so it is read again on the next
                        // access.
                        if (!appId.Equals(Guid.Empty))
                        {
                            storeAppId = appId.ToString();
                        }
                    }
                }
                return storeAppId;
            }
            internal set
            {
                storeAppId = value;
            }
        }

        internal static string WlidTicket { get; private set; }

        private static string GetANIDFromOS()
        {
            string id = null;
            return id;
        }

        /// <summary>
        /// Validate the required capabilities listed in the manifest
        /// </summary>
        internal virtual async Task ValidateRequiredCapabilities()
        {
            await ManifestCapabilities.ValidateRequiredCapabilities();
        }

        internal void SetCurrentAdDisplayedSuccessfully()
        {
            if (this.CurrentAd != null)
            {
                this.CurrentAd.HasBeenDisplayed = true;
            }
        }


        /// <summary>
        /// Start of a new ad request.  
        /// This ensures that the app receives user notifications in a prompt and reliable manner.
        /// Examples include error conditions such as putting the wrong SDK appId in the associated app manifest.
        /// </summary>
        public async Task<bool> StartAdRequestAsync()
        {
            // Do nothing if the placement has been closed or if we are already in the middle of an ad request
            if (closed)
            {
                return false;
            }
            else if (isDownloadingAd)
            {
                if (subscriber != null)
                {
                    subscriber.Invoke(this, new AdException(ExceptionMessages.RefreshWhileRequestInProgress));
                }
                return false;
            }

            // Validate that the application has the required manifest capabilities
            try
            {
                await ValidateRequiredCapabilities();
            }
            catch (AdException ex)
            {
                if (subscriber != null)
                {
                    subscriber.Invoke(this, ex);
                }
                return false;
            }

            bool isPreparingForRequest = false;
            lock (instanceLockObj)
            {
                // Do nothing if an ad request is already in progress
                if (!isDownloadingAd)
                {
                    // If this placement has data from a previously downoladed ad that has not been displayed,
                    // simply return immediately without performing another ad request
                    if (CurrentAd == null || CurrentAd.HasBeenDisplayed)
                    {
                        // Indicate that an ad request is about to start
                        isDownloadingAd = true;
                        isPreparingForRequest = true;
                    }
                }
            }

            if (isPreparingForRequest)
            {
                // If the request was for an test ad, parse it otherwise create web request to query server for an ad from the set
                if (TestAdResponseBlobs.Blobs.ContainsKey(this.AdUnitId) && AdManager.Current.ApplicationId.Equals(TestApplicationId))
                {
                    ProcessBlob(TestAdResponseBlobs.Blobs[this.AdUnitId]);
                }
                else
                {
                    // Send the ad request
                    SendAdRequestAsync();
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Runs as async void, so a WebRequestException cannot reach StartAdRequestAsync, which
        /// has already returned true; the flags are reset and the subscriber is told of the
        /// failure, so the placement can request again.
        /// </summary>
        private async void SendAdRequestAsync()
        {
            // Ensure that a device id and WLID ticket have been initialized
            if (string.IsNullOrEmpty(AdPlacement.deviceId))
            {
                await InitDeviceId();
            }
            if (string.IsNullOrEmpty(AdPlacement.WlidTicket))
            {
                await InitWlidTicket();
            }

            try
            {
                // Create the network request
                AdRequestFactory adRequest = new AdRequestFactory(this);
                HttpRequestData httpRequest = adRequest.RequestData;
                // The wrapper is stored before sending so that AdRequestComplete can tell this
                // request apart from a newer one.
                webRequestWrapper = CreateWebRequestWrapper(httpRequest);
                webRequestWrapper.SendAsyncRequest(new WebRequestCompleteCallback(AdRequestComplete));
            }
            catch (WebRequestException wre)
            {
                webRequestWrapper = null;
                isDownloadingAd = false;
                if (!closed && subscriber != null)
                {
                    subscriber.Invoke(this, new AdException(AdErrorKind.NetworkConnectionFailure, wre.Message, wre));
                }
            }
        }

        private void ProcessBlob(string blob)
        {
            AdException exception = null;
            try
            {
                AdvertisementFactory factory = new AdvertisementFactory(new JsonWrapper());
                IAdvertisement newAd = factory.CreateFromResponse(blob);
                this.CurrentAd = newAd;
            }
            catch (AdException ae)
            {
                exception = ae;
            }
            catch (WebRequestException wre)
            {
                exception = new AdException(AdErrorKind.NetworkConnectionFailure, wre.Message, wre);
            }
            catch (ProtocolException pe)
            {
                exception = new AdException(AdErrorKind.InvalidServerResponse, pe.Message, pe);
            }
            catch (ArgumentException ae)
            {
                exception = new AdException(AdErrorKind.Other, ae.Message, ae);
            }

            // Both the flag reset and the notification run on success and failure; a null
            // exception tells the subscriber that a new ad is ready.
            this.isDownloadingAd = false;

            // Notify the ad subscriber
            if (this.subscriber != null)
            {
                this.subscriber.Invoke(this, exception);
            }
        }



        protected void AdRequestComplete(IWebRequestWrapper request)
        {
            // If the request is null or is no longer the current request,
            // do nothing and simply return
            if (request == null || webRequestWrapper != request)
            {
                return;
            }

            // Parse the response to see if there's a valid Ad
            AdException exception = null;
            try
            {
                HttpResponseData response = request.Response;
                if (response.InnerException == null && (int)response.StatusCode == 200 && response.Response != null)
                {
                    IAdvertisement newAd = CreateAdvertisement(response.Response);

                    // If the placement was not closed while parsing the ad server response,
                    // update the current data
                    // Otherwise, simply clean up ad
                    lock (instanceLockObj)
                    {
                        if (!closed)
                        {
                            CurrentAd = newAd;
                        }
                        else
                        {
                            newAd.Close();
                        }
                    }
                }
                else
                {
                    exception = Utilities.MapHttpErrorToException(response.StatusCode, response.InnerException);
                }
            }
            catch (AdException ae)
            {
                exception = ae;
            }
            catch (WebRequestException wre)
            {
                exception = new AdException(AdErrorKind.NetworkConnectionFailure, wre.Message, wre);
            }
            catch (ProtocolException pe)
            {
                exception = new AdException(AdErrorKind.InvalidServerResponse, pe.Message, pe);
            }
            catch (ArgumentException ae)
            {
                exception = new AdException(AdErrorKind.Other, ae.Message, ae);
            }


            // Mark the ad request as complete
            lock (instanceLockObj)
            {
                isDownloadingAd = false;
            }

            // Notify the ad subscriber if the placement has not been closed in the meantime
            if (!closed && subscriber != null)
            {
                subscriber.Invoke(this, exception);
            }
        }



    }
}
