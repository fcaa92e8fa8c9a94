// Stand-in for LitJson (not served by the package registry): the calls Sorula makes, parsed by System.Text.Json.
using System.Linq;
using System.Text.Json;

namespace LitJson
{
    /// <summary>
    /// JsonReader holds text, and JsonMapper.ToObject parses it with System.Text.Json into
    /// JsonData, whose indexers wrap child elements.
    /// </summary>
    public class JsonReader
    {
        internal readonly string json;

        public JsonReader(string json_text)
        {
            json = json_text;
        }
    }

    public class JsonData
    {
        private readonly JsonElement element;

        internal JsonData(JsonElement element)
        {
            this.element = element;
        }

        public int Count
        {
            get { return element.ValueKind == JsonValueKind.Array ? element.GetArrayLength() : element.EnumerateObject().Count(); }
        }

        public JsonData this[int index] { get { return new JsonData(element[index]); } }
        public JsonData this[string prop_name] { get { return new JsonData(element.GetProperty(prop_name)); } }

        public override string ToString()
        {
            return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
        }
    }

    public static class JsonMapper
    {
        public static JsonData ToObject(JsonReader reader)
        {
            return new JsonData(JsonDocument.Parse(reader.json).RootElement.Clone());
        }
    }
}
