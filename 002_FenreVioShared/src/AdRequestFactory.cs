/*
 * Builds the HTTP request for one ad placement. The URL is assembled from the server address, the
 * placement's ad unit, size, ad types, keywords and location, the global AdManager settings and
 * static AdPlacement values, and an optional ticket header is added. A caller reads RequestData,
 * which calls CreateRequestData, which calls ConstructAdRequestUrl and wraps the result in an
 * HttpRequestData. The server address is static and shared by every factory, so setting
 * AdServerUrl affects all later requests. Nothing is cached: each read of RequestData rebuilds the
 * URL from current values.
 */
using System;
using System.Globalization;
using System.Text;

namespace FenreVio.Shared
{
    /// <summary>
    /// This class is responsible for obtaining data about the environment to build an 
    /// HttpRequestData object that can be subsequently passed to a simple platform-specific
    /// class for issuing rendering requests.
    /// </summary>
	internal class AdRequestFactory
    {
         /// <summary>
        /// Format related strings
        /// </summary>
        private const string LatLongFormatSpecifier = "F5";

        /// <summary>
        /// HTTP request-relevant constant and parameter strings
        /// </summary>
        public const string HttpRequestCommonParameterConstant = "&fmt=json&cltp=app&dim=le&rafb=0";
        public const string HttpRequestParameterConstantDisplayAd = "&nct=1";
        public const string HttpRequestParameterAdmodel = "&adm=";
        
        /// <summary>
        /// Values written after &amp;adm=. ConstructAdRequestUrl picks 1 when
        /// placement.IsPremiumInventory is true and 2 otherwise, appending them as integers to give
        /// "&amp;adm=1" or "&amp;adm=2".
        /// </summary>
        private const int AdModelDisplay = 1;
        private const int AdModelContextual = 2;

        /// <summary>
        /// Each parameter constant carries its own leading separator. Only this one starts with
        /// '?', so it must be the first one appended after the server URL; all the others begin
        /// with '&amp;'.
        /// </summary>
        public const string HttpRequestParameterPubid = "?pubid=";
        public const string HttpRequestParameterPid = "&pid=";
        public const string HttpRequestParameterType = "&cfmt=";
        public const string HttpRequestParameterPolymorphic = "&pm=1";
        public const string HttpRequestParameterWidth = "&w=";
        public const string HttpRequestParameterHeight = "&h=";
        public const string HttpRequestParameterFormatOptions = "&sft=";
        public const string HttpRequestParameterKeywords = "&kwh=";
        public const string HttpRequestParameterStoreAppId = "&aid=";
        public const string HttpRequestParameterLocation = "&loc=";
        public const string HttpRequestParameterUserId = "&uid=";
        public const string HttpRequestParameterUserIdType = "&idtp=";
        /// <summary>
        /// These two constants bundle the id type and the uid prefix so that a single Append emits
        /// both. ConstructAdRequestUrl uses them only as fallbacks when AdManager lacks a user id
        /// or type.
        /// </summary>
        public const string HttpRequestParameterDeviceId = "&idtp=mid&uid=";
        public const string HttpRequestParameterANID = "&idtp=anid&uid=";
        public const string HttpRequestParameterUserAgent = "&ua=";
        /// <summary>
        /// Joins latitude and longitude inside the loc value, e.g. 47.60000~-122.30000.
        /// </summary>
        public const string HttpRequestValueLocationSeparator = "~";
        public const string HttpRequestValueImageJpeg = "jpeg";
        public const string HttpRequestValueImagePng = "png";
        public const string HttpRequestValueImageGif = "gif";
        public const string HttpRequestValueTypeBanner = "image";
        public const string HttpRequestValueTypeText = "text";
        public const string HttpRequestValueTypeRichMedia = "imagerm";
        public const string HttpRequestValueTypePolymorphicAd = "polyad";
        public const string HttpRequestConstantLocationOptin = "&loptin=1";

        /// <summary>
        /// Header name under which CreateRequestData sends AdPlacement.WlidTicket when that value
        /// is non-empty.
        /// </summary>
        public const string HttpHeaderCompactTicket = "X-Ads-UserAuth-Ticket";

        /// <summary>
        /// The buffer size that defines the initial number of chars in
        /// requests. Eliminates some buffer resizing operations.
        /// </summary>
        public const int RequestStringBufferSize = 256;
        public const string HttpRequestParameterCountry = "&ctry=";
        public const string HttpRequestParameterPostalCcode = "&zip=";
        public const string HttpRequestParameterLocale = "&lc=";
        /// <summary>
        /// ServerUrl is the initial target, and it is also the value restored when AdServerUrl is
        /// set to null or empty.
        /// </summary>
        public const string ServerUrl = "https://adserver.example/v3/Delivery/Placement";
        public const string TestServerUrl = "https://adserver-test.example/v3/Delivery/Placement";

        /// <summary>
        /// Requests go to the production server until AdServerUrl is assigned.
        /// </summary>
        private static String adServerUrl = ServerUrl;

        /// <summary>
        /// Set once by the constructor and read each time RequestData builds a URL, so changes made
        /// to the placement between reads show up in the next request.
        /// </summary>
        private AdPlacement adPlacement;

        /// <summary>
        /// Constructs an ad request factory for the specified placement
        /// </summary>
        /// <param name="placement"></param>
        public AdRequestFactory(AdPlacement placement)
        {
            // The placement is stored without a null check. A null placement throws only later,
            // when ConstructAdRequestUrl reads its members.
            adPlacement = placement;
        }

        public static String AdServerUrl
        {
            // The setter is static, so the address applies to every factory instance. Null or
            // empty restores ServerUrl, so requests always have a base address.
            set
            {
                if (String.IsNullOrEmpty(value))
                    adServerUrl = ServerUrl;
                else
                    adServerUrl = value;
            }
            get
            {
                return adServerUrl;
            }
        }

        /// <summary>
        /// Each read builds a new HttpRequestData from the AdManager and placement state at that
        /// moment. A caller that needs the same request twice should keep the returned object.
        /// </summary>
        public HttpRequestData RequestData 
        {
            get {return CreateRequestData();}
        }

        /// <summary>
        /// Builds a request for the associated AdPlacement
        /// </summary>
        /// <returns>HttpRequestData object that can be manipulated with 
        /// headers and other request specific things</returns>
        private HttpRequestData CreateRequestData()
        {
            string requestUrl = ConstructAdRequestUrl(adPlacement);
            HttpRequestData requestData = new HttpRequestData(requestUrl);

            // WlidTicket is static on AdPlacement rather than per placement, so every request
            // built while it is set carries the header. Null or empty omits the header.
            if (!string.IsNullOrEmpty(AdPlacement.WlidTicket))
            {
                requestData.Headers[HttpHeaderCompactTicket] = AdPlacement.WlidTicket;
            }

            return requestData;
        }

        /// <summary>
        /// Constructs an ad request url from the specified placement using global
        /// AdManager info (i.e application id, and user id).  :)
        /// </summary>
        /// <param name="placement"></param>
        /// <returns>The ad Url</returns>
        protected string ConstructAdRequestUrl(AdPlacement placement)
        {
            // Starts with a capacity of 256 chars; a longer URL just grows the builder.
            StringBuilder sb = new StringBuilder(RequestStringBufferSize);

            // Build the url.  //
            sb.Append(AdServerUrl);
            // pubid must come first because its constant holds the '?'. The application id and the
            // ad unit id are URL-encoded.
            sb.Append(HttpRequestParameterPubid);
            sb.Append(Utilities.UrlEncode(AdManager.Current.ApplicationId));
            sb.Append(HttpRequestParameterPid);
            sb.Append(Utilities.UrlEncode(placement.AdUnitId));
            sb.Append(AdRequestFactory.HttpRequestParameterAdmodel);
            if (placement.IsPremiumInventory)
                sb.Append(AdModelDisplay);
            else
                sb.Append(AdModelContextual);
            sb.Append(HttpRequestParameterType);

            // The content-format list is built in a separate builder so AppendHttpDelimitedString
            // can join the text, image and optional polyad values before the whole list is
            // appended after &cfmt=.
            StringBuilder sb2 = new StringBuilder();
            Utilities.AppendHttpDelimitedString(sb2, AdRequestFactory.HttpRequestValueTypeText);
            Utilities.AppendHttpDelimitedString(sb2, AdRequestFactory.HttpRequestValueTypeBanner);
            // Bit test on the AdTypes flags. The polyad value is listed only when every bit of
            // AdType.PolymorphicAd is set, and the identical test below adds &pm=1, so the two
            // parts always appear together or not at all.
            if (((((int)placement.AdTypes) & ((int)AdType.PolymorphicAd)) ==
                ((int)AdType.PolymorphicAd)))
            {
                Utilities.AppendHttpDelimitedString(sb2, AdRequestFactory.HttpRequestValueTypePolymorphicAd);
            }
            sb.Append(sb2);

            if (((((int)placement.AdTypes) & ((int)AdType.PolymorphicAd)) ==
                ((int)AdType.PolymorphicAd)))
            {
                sb.Append(HttpRequestParameterPolymorphic);
            }

            // A fixed list of image formats, giving &sft=jpeg,png,gif for every placement.
            sb.Append(HttpRequestParameterFormatOptions);
            sb.Append(HttpRequestValueImageJpeg).Append(',');
            sb.Append(HttpRequestValueImagePng).Append(',');
            sb.Append(HttpRequestValueImageGif);
            // Width and height come from placement.adSize as plain integers, so a 300 by 250
            // placement adds &w=300&h=250.
            sb.Append(HttpRequestParameterWidth);
            sb.Append(placement.adSize.Width);
            sb.Append(HttpRequestParameterHeight);
            sb.Append(placement.adSize.Height);
            sb.Append(HttpRequestCommonParameterConstant);

            sb.Append(HttpRequestParameterConstantDisplayAd);

            // Only null omits keywords; an empty string still adds &kwh= with no value after it.
            if (placement.Keywords != null)
            {
                sb.Append(HttpRequestParameterKeywords);
                sb.Append(Utilities.UrlEncode(placement.Keywords));
            }

            GeoLocation location = placement.Location;
            // Coordinates use five decimals and the invariant culture, so the decimal mark is
            // always '.'. For example, latitude 47.6 and longitude -122.3 give
            // &loc=47.60000~-122.30000&loptin=1. An undefined location adds nothing.
            if (location.IsDefined)
            {
                sb.Append(AdRequestFactory.HttpRequestParameterLocation);
                sb.Append(placement.Location.Latitude.ToString(LatLongFormatSpecifier, CultureInfo.InvariantCulture.NumberFormat));
                sb.Append(AdRequestFactory.HttpRequestValueLocationSeparator);
                sb.Append(placement.Location.Longitude.ToString(LatLongFormatSpecifier, CultureInfo.InvariantCulture.NumberFormat));
                sb.Append(AdRequestFactory.HttpRequestConstantLocationOptin);
            }

            // AdManager-dependent section: country, postalCode, userId //

            AdManager manager = AdManager.Current;
            // The AdManager values are read once into locals, so each check and its append use the
            // same value.
            string country = manager.CountryOrRegion;
            string postalCode = manager.PostalCode;
            string userId = manager.UserId;
            string userIdType = manager.UserIdType;
            // Postal code and country are each added only when non-null, and always URL-encoded;
            // an empty string still emits the parameter with no value.
            if (postalCode != null)
            {
                sb.Append(AdRequestFactory.HttpRequestParameterPostalCcode);
                sb.Append(Utilities.UrlEncode(postalCode));
            }
            if (country != null)
            {
                sb.Append(AdRequestFactory.HttpRequestParameterCountry);
                sb.Append(Utilities.UrlEncode(country));
            }
            // Locale is a static AdPlacement value and is appended as it is stored.
            if (AdPlacement.Locale != null)
            {
                sb.Append(AdRequestFactory.HttpRequestParameterLocale);
                sb.Append(AdPlacement.Locale);
            }
            // At most one identifier pair is sent. AdManager's user id and type are used when both
            // are non-empty; otherwise the ANID value, then the DeviceId value, and otherwise
            // none. For example, a user id set without a type falls through to ANID or DeviceId.
            if (!String.IsNullOrEmpty(userId) && !String.IsNullOrEmpty(userIdType))
            {
                sb.Append(HttpRequestParameterUserIdType);
                sb.Append(Utilities.UrlEncode(userIdType));

                sb.Append(HttpRequestParameterUserId);
                sb.Append(Utilities.UrlEncode(userId));
            }
            else if (!string.IsNullOrEmpty(AdPlacement.ANID))
            {
                sb.Append(HttpRequestParameterANID);
                sb.Append(AdPlacement.ANID);
            }
            else if (!string.IsNullOrEmpty(AdPlacement.DeviceId))
            {
                sb.Append(HttpRequestParameterDeviceId);
                sb.Append(AdPlacement.DeviceId);
            }

            // The store app id is added only when it is non-empty.
            var storeAppId = AdPlacement.StoreAppId;
            if (!string.IsNullOrEmpty(storeAppId))
            {
                sb.Append(AdRequestFactory.HttpRequestParameterStoreAppId).Append(storeAppId);
            }

            // The user agent always comes last and is URL-encoded, because GetUserAgentString
            // returns text with spaces, parentheses and possibly a semicolon. It is the same
            // string AsyncWebRequestWrapper assigns as the request's UserAgent.
            sb.Append(HttpRequestParameterUserAgent).Append(Utilities.UrlEncode(AbstractWebRequestWrapper.GetUserAgentString()));

            return sb.ToString();
        }
    }
}
