// Stand-in for the JSON library that src/JSON/JSONLogger.cs belongs to: JSONObject, JSONArray and
// JSONValue with the members the game calls, handing on to System.Text.Json.
using System.Text.Json;

namespace JSON
{
    public class JSONObject
    {
        readonly JsonElement element;

        JSONObject(JsonElement element) { this.element = element; }

        /// <summary>Null when the text is not a JSON object.</summary>
        public static JSONObject Parse(string text)
        {
            try
            {
                using (JsonDocument document = JsonDocument.Parse(text))
                    return document.RootElement.ValueKind == JsonValueKind.Object ? new JSONObject(document.RootElement.Clone()) : null;
            }
            catch (JsonException)
            {
                return null;
            }
        }

        public JSONArray GetArray(string key)
        {
            return element.TryGetProperty(key, out JsonElement value) && value.ValueKind == JsonValueKind.Array ? new JSONArray(value) : null;
        }

        public double GetNumber(string key) { return element.GetProperty(key).GetDouble(); }

        public string GetString(string key) { return element.GetProperty(key).GetString(); }

        internal static JSONObject From(JsonElement element) { return element.ValueKind == JsonValueKind.Object ? new JSONObject(element) : null; }
    }

    public class JSONArray
    {
        readonly JsonElement element;

        internal JSONArray(JsonElement element) { this.element = element; }

        public int Length { get { return element.GetArrayLength(); } }

        public JSONValue this[int index] { get { return new JSONValue(element[index]); } }
    }

    public class JSONValue
    {
        readonly JsonElement element;

        internal JSONValue(JsonElement element) { this.element = element; }

        public JSONObject Obj { get { return JSONObject.From(element); } }
    }
}
