/*
 * Supplies localized exception message text by looking up string resources by key in a single
 * resource map. A lazily created ResourceLoader is shared by all members, and each property passes
 * a fixed key to GetResource. GetResource turns any lookup failure into a fixed fallback text, so
 * building an exception message never throws. Only the loader is kept; each property read performs
 * a new lookup.
 */
namespace FenreVio.Shared
{
    using System;
    using Windows.ApplicationModel.Resources;

    /// <summary>
    /// A class to hold static exception messages.
    /// </summary>
    static class ExceptionMessages
    {
        /// <summary>
        /// Null until the first property read, after which Loader creates it on demand.
        /// </summary>
        private static ResourceLoader loader;

        /// <summary>
        /// Creates the loader on first use for the resource map named FenreVio/ExceptionMessages,
        /// and later reads reuse the same instance. If the constructor throws, the exception
        /// reaches GetResource, which catches it; loader stays null, so the next read tries again.
        /// </summary>
        private static ResourceLoader Loader
        {
            get
            {
                if (loader == null)
                {
                    loader = new ResourceLoader("FenreVio/ExceptionMessages");
                }

                return loader;
            }
        }

        /// <summary>
        /// Each property passes a literal key identical to its own name. The lookup depends only on
        /// that literal, so renaming a property leaves the key unchanged, and the literal must
        /// match the resource name exactly.
        /// </summary>
        public static string AdManagerNotInitialized
        {
            get { return GetResource("AdManagerNotInitialized"); }
        }

        public static string AdMangerAlreadyInitialized
        {
            get { return GetResource("AdMangerAlreadyInitialized"); }
        }

        public static string AdUnitIdAlreadySet
        {
            get { return GetResource("AdUnitIdAlreadySet"); }
        }

        public static string ApplicationIdIsRequired
        {
            get { return GetResource("ApplicationIdIsRequired"); }
        }

        public static string AutoRefreshStateAlreadySet
        {
            get { return GetResource("AutoRefreshStateAlreadySet"); }
        }

        public static string CapabilitiesMissing
        {
            get { return GetResource("CapabilitiesMissing"); }
        }

        public static string CouldNotFindProperty
        {
            get { return GetResource("CouldNotFindProperty"); }
        }

        public static string CountryOrRegionLengthInvalid
        {
            get { return GetResource("CountryOrRegionLengthInvalid"); }
        }

        public static string DecodingEscapedCharactersFailed
        {
            get { return GetResource("DecodingEscapedCharactersFailed"); }
        }

        public static string DidNotParseToEnd
        {
            get { return GetResource("DidNotParseToEnd"); }
        }

        public static string ExtractedPropertyNotAString
        {
            get { return GetResource("ExtractedPropertyNotAString"); }
        }

        public static string GeoDataNotAvailable
        {
            get { return GetResource("GeoDataNotAvailable"); }
        }

        public static string IncompleteInit
        {
            get { return GetResource("IncompleteInit"); }
        }

        public static string InternalError
        {
            get { return GetResource("InternalError"); }
        }

        public static string InvalidDataFormat
        {
            get { return GetResource("InvalidDataFormat"); }
        }

        public static string InvalidJsonResponse
        {
            get { return GetResource("InvalidJsonResponse"); }
        }

        public static string InvalidLocation
        {
            get { return GetResource("InvalidLocation"); }
        }

        public static string InvalidParameterMissingItemSeparator
        {
            get { return GetResource("InvalidParameterMissingItemSeparator"); }
        }

        public static string InvalidRefresh
        {
            get { return GetResource("InvalidRefresh"); }
        }

        public static string InvalidSize
        {
            get { return GetResource("InvalidSize"); }
        }

        public static string JsonDoesntStartWithObjectOrArray
        {
            get { return GetResource("JsonDoesntStartWithObjectOrArray"); }
        }

        public static string JsonIntegerParseOverflow
        {
            get { return GetResource("JsonIntegerParseOverflow"); }
        }

        public static string JsonNodeIsNotADictionary
        {
            get { return GetResource("JsonNodeIsNotADictionary"); }
        }

        public static string JsonResponseTypeInvalid
        {
            get { return GetResource("JsonResponseTypeInvalid"); }
        }

        public static string JsonStringValueNotWellFormed
        {
            get { return GetResource("JsonStringValueNotWellFormed"); }
        }

        public static string KeywordsExceedMaxLength
        {
            get { return GetResource("KeywordsExceedMaxLength"); }
        }

        public static string ObjectShouldHaveNoElements
        {
            get { return GetResource("ObjectShouldHaveNoElements"); }
        }

        public static string ParameterIsLessThanPermittedLength
        {
            get { return GetResource("ParameterIsLessThanPermittedLength"); }
        }

        public static string ParameterNullOrEmpty
        {
            get { return GetResource("ParameterNullOrEmpty"); }
        }

        public static string ParseStackNotEmpty
        {
            get { return GetResource("ParseStackNotEmpty"); }
        }

        public static string ParseStringNotANumber
        {
            get { return GetResource("ParseStringNotANumber"); }
        }

        public static string PostalCodeExceedsMaxLength
        {
            get { return GetResource("PostalCodeExceedsMaxLength"); }
        }

        public static string RefreshWhileEngaged
        {
            get { return GetResource("RefreshWhileEngaged"); }
        }

        public static string RefreshWhileRequestInProgress
        {
            get { return GetResource("RefreshWhileRequestInProgress"); }
        }

        /// <summary>
        /// Read by the AbstractWebRequestWrapper constructor when the request data is null or its
        /// URL is null or empty.
        /// </summary>
        public static string RequestDataHasNullDataItem
        {
            get { return GetResource("RequestDataHasNullDataItem"); }
        }

        public static string StringContainsInvalidEscapeSequence
        {
            get { return GetResource("StringContainsInvalidEscapeSequence"); }
        }

        public static string UnableToFitText
        {
            get { return GetResource("UnableToFitText"); }
        }

        public static string UnicodeCharacterTruncated
        {
            get { return GetResource("UnicodeCharacterTruncated"); }
        }

        public static string UnknownAdType
        {
            get { return GetResource("UnknownAdType"); }
        }

        public static string UnknownJsonToken
        {
            get { return GetResource("UnknownJsonToken"); }
        }

        /// <summary>
        /// Catching every exception means that a missing key, a missing resource map or a loader
        /// failure all yield the literal text instead of propagating. A throw site that builds its
        /// message here therefore still throws its own exception.
        /// </summary>
        private static string GetResource(string resourceName)
        {
            try
            {
                // Each call queries the loader again; the returned string is not stored.
                return Loader.GetString(resourceName);
            }
            catch (Exception)
            {
                // The fallback is the same for every key, so the text alone does not show which
                // resource failed.
                return "not found";
            }
        }
    }
}
