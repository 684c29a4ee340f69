// Replacement for SimpleJSON with only what TextInitialization calls; the parsing is handed on to
// System.Text.Json.
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
    /// <summary>
    /// A missing key throws KeyNotFoundException here, unlike SimpleJSON, which returns a
    /// placeholder node.
    /// </summary>
    public static class JSON
    {
        public static JSONNode Parse(string json) => new JSONNode(JsonDocument.Parse(json).RootElement);
    }

    public class JSONNode
    {
        private readonly JsonElement element;

        public JSONNode(JsonElement element) => this.element = element;

        public JSONNode this[string key] => new JSONNode(element.GetProperty(key));

        public JSONNode this[int index] => new JSONNode(element[index]);

        public int Count => element.ValueKind == JsonValueKind.Array ? element.GetArrayLength() : element.EnumerateObject().Count();

        public static implicit operator string(JSONNode node) => node.element.GetString();
    }
}
