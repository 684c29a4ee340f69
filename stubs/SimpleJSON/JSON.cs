// Replacement for SimpleJSON with only what TextInitialization calls; the parsing is handed on to
// System.Text.Json.
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON) => new JSONNode(JsonDocument.Parse(aJSON).RootElement);
    }

    public class JSONNode
    {
        private readonly JsonElement element;

        public JSONNode(JsonElement element) => this.element = element;

        public JSONNode this[string aKey] => new JSONNode(element.GetProperty(aKey));

        public JSONNode this[int aIndex] => new JSONNode(element[aIndex]);

        public int Count => element.ValueKind == JsonValueKind.Array ? element.GetArrayLength() : element.EnumerateObject().Count();

        public static implicit operator string(JSONNode aNode) => aNode.element.GetString();
    }
}
