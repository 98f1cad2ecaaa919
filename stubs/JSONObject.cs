// Stand-in for the JSONObject parser: it hands the parsing on to System.Text.Json and offers the
// members the scripts read.
using System.Text.Json;

public class JSONObject
{
    readonly JsonElement element;

    public JSONObject(string text) { element = JsonDocument.Parse(text).RootElement; }
    JSONObject(JsonElement element) { this.element = element; }

    public bool HasField(string name) { return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(name, out _); }
    public JSONObject GetField(string name) { return HasField(name) ? new JSONObject(element.GetProperty(name)) : null; }
    public int Count { get { return element.ValueKind == JsonValueKind.Array ? element.GetArrayLength() : 0; } }
    public JSONObject this[int index] { get { return new JSONObject(element[index]); } }
    public string str { get { return element.ValueKind == JsonValueKind.String ? element.GetString() : null; } }
    public bool b { get { return element.ValueKind == JsonValueKind.True; } }
}
