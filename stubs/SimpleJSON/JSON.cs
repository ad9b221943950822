// Stand-in for the SimpleJSON library, written from the game's calls: parses JSON text into
// nodes (System.Text.Json does the reading).
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            using (var document = JsonDocument.Parse(text))
            {
                return From(document.RootElement);
            }
        }

        static JSONNode From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var obj = new JSONClass();
                    foreach (var p in e.EnumerateObject()) obj[p.Name] = From(p.Value);
                    return obj;
                case JsonValueKind.Array:
                    var array = new JSONArray();
                    foreach (var item in e.EnumerateArray()) array.Add(string.Empty, From(item));
                    return array;
                case JsonValueKind.String:
                    return new JSONData(e.GetString(), false);
                default:
                    return new JSONData(e.GetRawText(), true);
            }
        }
    }
}
