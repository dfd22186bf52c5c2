using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Data.Json;
using Windows.Foundation.Metadata;

namespace FenreVio.Shared
{
    [Version(0x065D0002)]
    [Activatable(0x065D0002)]
    internal sealed class JsonWrapper : IJSONWrapper
    {
        /// <summary>
        /// Bad JSON returns null instead of throwing.
        /// </summary>
        public object Parse(string jsonData)
        {
            try
            {
                return JsonValue.Parse(jsonData);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The node must be a JSON object. Any other node makes GetObject throw. A missing key
        /// returns "" when optional and throws ProtocolException when not.
        /// </summary>
        public string ExtractStringPropertyValue(object jsonNode, string keyName, bool isOptional)
        {
            IJsonValue node = jsonNode as IJsonValue;

            if (!node.GetObject().ContainsKey(keyName))
            {
                if (isOptional)
                {
                    return String.Empty;
                }

                throw new ProtocolException(String.Format(ExceptionMessages.CouldNotFindProperty, keyName));
            }

            string value = node.GetObject().GetNamedString(keyName);

            return value;
        }

        /// <summary>
        /// A missing optional array returns null, not an empty list.
        /// </summary>
        public IList<object> ExtractNamedJsonArray(object jsonNode, string keyName, bool isOptional)
        {
            IJsonValue node = jsonNode as IJsonValue;
            if (!node.GetObject().ContainsKey(keyName))
            {
                if (isOptional)
                {
                    return null;
                }

                throw new ProtocolException(String.Format(ExceptionMessages.CouldNotFindProperty, keyName));
            }

            JsonArray jsonObject = node.GetObject().GetNamedArray(keyName);
            return jsonObject.ToList<object>();
        }

        public object ExtractNamedJsonObject(object jsonNode, string keyName, bool isOptional)
        {
            IJsonValue node = jsonNode as IJsonValue;

            if (!node.GetObject().ContainsKey(keyName))
            {
                if (isOptional)
                {
                    return null;
                }

                throw new ProtocolException(String.Format(ExceptionMessages.CouldNotFindProperty, keyName));
            }

            JsonObject jsonObject = node.GetObject().GetNamedObject(keyName);
            return jsonObject;
        }

        /// <summary>
        /// Returns the named child object as JSON text. A missing optional key returns "", not
        /// "{}".
        /// </summary>
        public string ExtractNamedJsonAsString(object jsonNode, string keyName, bool isOptional)
        {
            IJsonValue node = jsonNode as IJsonValue;

            if (!node.GetObject().ContainsKey(keyName))
            {
                if (isOptional)
                {
                    return String.Empty;
                }

                throw new ProtocolException(String.Format(ExceptionMessages.CouldNotFindProperty, keyName));
            }

            JsonObject jsonObject = node.GetObject().GetNamedObject(keyName);
            return jsonObject.Stringify();
        }
    }
}
