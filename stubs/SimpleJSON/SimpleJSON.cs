// Stand-in for the SimpleJSON library: JSON.Parse and the node members the project reads, over System.Text.Json.
// A missing key gives a node whose IsNull is true and whose string value is null; AsInt reads numbers and
// numeric strings (0 otherwise); a node's string value is a string's text or a number's or literal's JSON text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        // Throws FormatException when the text is not JSON (an empty body included).
        public static JSONNode Parse(string aJSON)
        {
            try
            {
                using (JsonDocument document = JsonDocument.Parse(aJSON ?? string.Empty))
                {
                    return JSONNode.From(document.RootElement.Clone());
                }
            }
            catch (JsonException e)
            {
                throw new FormatException("JSON Parse: " + e.Message, e);
            }
        }
    }

    public class JSONNode
    {
        private readonly JsonElement element;
        private readonly bool missing;

        internal JSONNode(JsonElement element, bool missing)
        {
            this.element = element;
            this.missing = missing;
        }

        internal static JSONNode From(JsonElement element)
        {
            return element.ValueKind == JsonValueKind.Array ? new JSONArray(element) : new JSONNode(element, false);
        }

        private static JSONNode Missing()
        {
            return new JSONNode(default(JsonElement), true);
        }

        public JSONNode this[string aKey]
        {
            get
            {
                JsonElement child;
                if (!missing && element.ValueKind == JsonValueKind.Object && element.TryGetProperty(aKey, out child))
                {
                    return From(child);
                }
                return Missing();
            }
        }

        public bool IsNull
        {
            get { return missing || element.ValueKind == JsonValueKind.Null; }
        }

        public JSONArray AsArray
        {
            get { return this as JSONArray; }
        }

        public int AsInt
        {
            get
            {
                string text = Value;
                double number;
                if (text != null && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                {
                    return (int)number;
                }
                return 0;
            }
        }

        private string Value
        {
            get
            {
                if (IsNull)
                {
                    return null;
                }
                return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
            }
        }

        public static implicit operator string(JSONNode d)
        {
            return ReferenceEquals(d, null) ? null : d.Value;
        }

        internal JsonElement Element
        {
            get { return element; }
        }
    }

    public class JSONArray : JSONNode
    {
        internal JSONArray(JsonElement element) : base(element, false)
        {
        }

        // Each item with an empty key, as SimpleJSON enumerates an array.
        public IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
        {
            foreach (JsonElement item in Element.EnumerateArray())
            {
                yield return new KeyValuePair<string, JSONNode>(string.Empty, From(item));
            }
        }
    }
}
