/*
 * Turns a raw ad server response string into an ad object. The JSON is parsed, then unwrapped from
 * an optional "adrsp" container, and then checked for a server-reported error. A renderer list
 * must be present before a PolymorphicAd is built. The chosen node and the "ad" and "prm"
 * sections, as strings, go to the ad's SetResponseData. Empty input throws ArgumentException,
 * unparsable JSON or a missing or empty renderer list throws ProtocolException, and a server error
 * status throws AdException.
 */
using System;
using System.Collections.Generic;

namespace FenreVio.Shared
{
    internal class AdvertisementFactory : IAdvertisementFactory
    {
        private IJSONWrapper jsonWrapper;

        public AdvertisementFactory(IJSONWrapper parser)
        {
            if (parser == null)
            {
                throw new ArgumentNullException("parser");
            }

            jsonWrapper = parser;
        }

        public IAdvertisement CreateFromResponse(string response)
        {
            if (String.IsNullOrEmpty(response))
            {
                throw new ArgumentException("response");
            }

            object jsonData = jsonWrapper.Parse(response);
            if (jsonData == null)
            {
                throw new ProtocolException("invalid json format in response");
            }

            // When the container is present, it replaces the parsed root, so every later lookup
            // reads from inside it.
            object adrsp = jsonWrapper.ExtractNamedJsonObject(jsonData, Advertisement.ElemAdResponse, true);
            if (adrsp != null)
            {
                jsonData = adrsp;
            }

            // This check runs before the renderer check, so an error response surfaces as
            // AdException with the server's message rather than as "invalid ad type returned".
            CheckAndHandleAdResponseError(jsonData);

            IList<object> rendererArray = jsonWrapper.ExtractNamedJsonArray(jsonData, Advertisement.ElemRenderer, true);
            if (rendererArray != null && rendererArray.Count > 0)
            {
                string adString = jsonWrapper.ExtractNamedJsonAsString(jsonData, Advertisement.ElemAd, false);
                string prmString = jsonWrapper.ExtractNamedJsonAsString(jsonData, Advertisement.ElemParam, true);
                
                Advertisement returnObj = new PolymorphicAd(jsonWrapper);                
                returnObj.SetResponseData(jsonData, adString, prmString);
                return returnObj;
            }
            else
            {
                throw new ProtocolException("invalid ad type returned");
            }
        }

        /// <summary>
        /// A status of "ok" in any case passes. A status of "err" throws with the "message" value,
        /// and any other non-empty status passes silently. With no status at all, an "err" object
        /// is looked for instead, and its "m" value becomes the message, or "Unspecified Error"
        /// when that is empty.
        /// </summary>
        private void CheckAndHandleAdResponseError(object jsonData)
        {
            string status = jsonWrapper.ExtractStringPropertyValue(jsonData, Advertisement.AttrStatus, true);
            if (!string.IsNullOrEmpty(status))
            {
                if (!string.Equals(status, Advertisement.AdResponseStatusOk, StringComparison.OrdinalIgnoreCase))
                {
                    if (string.Equals(status, Advertisement.AdResponseStatusError, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new AdException(AdErrorKind.InvalidServerResponse, jsonWrapper.ExtractStringPropertyValue(jsonData, Advertisement.AttrMessage, false));
                    }
                }
            }
            else
            {
                // handle old format message that includes RapidAds extensions
                object err = jsonWrapper.ExtractNamedJsonObject(jsonData, Advertisement.AdResponseStatusError, true);
                if (err != null)
                {
                    // The message is read from inside the "err" object.
                    string message = jsonWrapper.ExtractStringPropertyValue(err, Advertisement.RapidAdsMessageProperty, true);
                    throw new AdException(AdErrorKind.InvalidServerResponse, String.IsNullOrEmpty(message) ? "Unspecified Error" : message); // message extensions
                }
            }
        }

        /// <summary>
        /// Returns null for any AdType other than PolymorphicAd. An ad made here has no response
        /// data until SetResponseData is called.
        /// </summary>
        internal virtual IAdvertisement CreateAd(AdType adType)
        {
            Advertisement advertisement = null;
            if (adType == AdType.PolymorphicAd)
            {
                advertisement = new PolymorphicAd(jsonWrapper);
            }

            return advertisement;
        }
    }
}
