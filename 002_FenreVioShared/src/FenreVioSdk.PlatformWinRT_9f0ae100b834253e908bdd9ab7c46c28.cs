/*
 * Parses JSON text with the Windows.Data.Json API and reads named members from parsed objects,
 * handing nodes out typed as Object. Parse produces the root node; each Extract method casts its
 * node back to IJsonValue, reads it as a JSON object and looks up the key. A missing key yields an
 * empty result when isOptional is true and a ProtocolException otherwise, so required fields fail
 * at once while optional ones can be tested for emptiness.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Data.Json;

namespace FenreVio.Shared
{
    /// <summary>  
    /// Parses JSON data and reads named values from parsed nodes.
    /// </summary>
    [global::Windows.Foundation.Metadata.Activatable(103612417)]
    [global::Windows.Foundation.Metadata.Version(103612417)]
    sealed class JsonWrapper : IJSONWrapper
    {
        public JsonWrapper()
        {
        }

        public Object Parse(String jsonData)
        {
            // Any parse failure is swallowed and reported as null, so callers must check the
            // result before passing it to an Extract method.
            try
            {
                var jsonResponse = JsonValue.Parse(jsonData);
                return jsonResponse;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns "" for a missing optional key, so an absent key and an empty string value look
        /// the same to the caller.
        /// </summary>
        public String ExtractStringPropertyValue(Object jsonNode, String keyName, Boolean isOptional)
        {
            var jsonValue = jsonNode as IJsonValue;
            if (!jsonValue.GetObject().ContainsKey(keyName))
            {
                if (isOptional)
                {
                    return String.Empty;
                }
                throw new ProtocolException(String.Format(ExceptionMessages.CouldNotFindProperty, keyName));
            }
            var value = jsonValue.GetObject().GetNamedString(keyName);

            return value;
        }

        /// <summary>
        /// A missing optional key gives null, not an empty list; the elements stay IJsonValue
        /// instances typed as Object.
        /// </summary>
        public IList<Object> ExtractNamedJsonArray(Object jsonNode, String keyName, Boolean isOptional)
        {
            var jsonValue = jsonNode as IJsonValue;
            if (!jsonValue.GetObject().ContainsKey(keyName))
            {
                if (isOptional)
                {
                    return null;
                }
                else
                {
                    throw new ProtocolException(String.Format(ExceptionMessages.CouldNotFindProperty, keyName));
                }
            }
            var array = jsonValue.GetObject().GetNamedArray(keyName);

            return array.ToList<Object>();
        }

        /// <summary>
        /// A missing optional key gives null.
        /// </summary>
        public Object ExtractNamedJsonObject(Object jsonNode, String keyName, Boolean isOptional)
        {
            var jsonValue = jsonNode as IJsonValue;
            if (!jsonValue.GetObject().ContainsKey(keyName))
            {
                if (isOptional)
                {
                    return null;
                }
                else
                {
                    throw new ProtocolException(String.Format(ExceptionMessages.CouldNotFindProperty, keyName));
                }
            }
            var value = jsonValue.GetObject().GetNamedObject(keyName);

            return value;
        }

        /// <summary>
        /// Returns the named child object serialized back to JSON text through Stringify, for
        /// example {"a":1}; a missing optional key gives "".
        /// </summary>
        public String ExtractNamedJsonAsString(Object jsonNode, String keyName, Boolean isOptional)
        {
            var jsonValue = jsonNode as IJsonValue;
            if (!jsonValue.GetObject().ContainsKey(keyName))
            {
                if (isOptional)
                {
                    return String.Empty;
                }
                else
                {
                    throw new ProtocolException(String.Format(ExceptionMessages.CouldNotFindProperty, keyName));
                }
            }
            var value = jsonValue.GetObject().GetNamedObject(keyName);

            return value.Stringify();
        }
    }
}
