// Stand-in for the Windows Runtime JSON types (Windows.Data.Json), over System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using Nodes = System.Text.Json.Nodes;

namespace Windows.Data.Json
{
    /// <summary>
    /// Only GetObject is declared here. The Windows interface also carries ValueType, Stringify and
    /// typed getters such as GetString and GetNumber.
    /// </summary>
    public interface IJsonValue
    {
        /// <summary>
        /// Throws InvalidOperationException when the value is no JSON object.
        /// </summary>
        JsonObject GetObject();
    }

    public sealed class JsonValue : IJsonValue
    {
        private readonly Nodes.JsonNode node;

        private JsonValue(Nodes.JsonNode node)
        {
            this.node = node;
        }

        /// <summary>
        /// Throws JsonException on malformed text.
        /// </summary>
        public static JsonValue Parse(string input)
        {
            return new JsonValue(Nodes.JsonNode.Parse(input));
        }

        public JsonObject GetObject()
        {
            return JsonObject.From(this.node);
        }

        internal static IJsonValue Wrap(Nodes.JsonNode node)
        {
            Nodes.JsonObject jsonObject = node as Nodes.JsonObject;
            return jsonObject != null ? (IJsonValue)new JsonObject(jsonObject) : new JsonValue(node);
        }
    }

    public sealed class JsonObject : IJsonValue
    {
        private static readonly JsonSerializerOptions StringifyOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        private readonly Nodes.JsonObject node;

        internal JsonObject(Nodes.JsonObject node)
        {
            this.node = node;
        }

        internal static JsonObject From(Nodes.JsonNode node)
        {
            Nodes.JsonObject jsonObject = node as Nodes.JsonObject;
            if (jsonObject == null)
            {
                throw new global::System.InvalidOperationException("The JSON value is not an object.");
            }

            return new JsonObject(jsonObject);
        }

        public JsonObject GetObject()
        {
            return this;
        }

        public bool ContainsKey(string key)
        {
            return this.node.ContainsKey(key);
        }

        public string GetNamedString(string name)
        {
            string value;
            Nodes.JsonValue jsonValue = this.node[name] as Nodes.JsonValue;
            if (jsonValue == null || !jsonValue.TryGetValue(out value))
            {
                throw new global::System.InvalidOperationException("The JSON value '" + name + "' is not a string.");
            }

            return value;
        }

        public JsonObject GetNamedObject(string name)
        {
            return From(this.node[name]);
        }

        public JsonArray GetNamedArray(string name)
        {
            Nodes.JsonArray jsonArray = this.node[name] as Nodes.JsonArray;
            if (jsonArray == null)
            {
                throw new global::System.InvalidOperationException("The JSON value '" + name + "' is not an array.");
            }

            return new JsonArray(jsonArray);
        }

        /// <summary>
        /// Compact JSON text; only what JSON itself requires is escaped.
        /// </summary>
        public string Stringify()
        {
            return this.node.ToJsonString(StringifyOptions);
        }
    }

    /// <summary>
    /// Only enumeration is offered here. The Windows JsonArray is also an IJsonValue and an
    /// indexable list with a count.
    /// </summary>
    public sealed class JsonArray : IEnumerable<IJsonValue>
    {
        private readonly Nodes.JsonArray node;

        internal JsonArray(Nodes.JsonArray node)
        {
            this.node = node;
        }

        public IEnumerator<IJsonValue> GetEnumerator()
        {
            return this.node.Select(JsonValue.Wrap).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
