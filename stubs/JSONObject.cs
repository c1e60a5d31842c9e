// Stand-in for the JSONObject Unity plug-in (cannot be had here); the parsing is System.Text.Json's.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject {
    public string str;
    public float n;
    public List<JSONObject> list = new List<JSONObject>();
    readonly Dictionary<string, JSONObject> fields = new Dictionary<string, JSONObject>();

    public JSONObject(string json) : this(JsonDocument.Parse(json).RootElement) { }

    JSONObject(JsonElement element) {
        switch (element.ValueKind) {
            case JsonValueKind.String: str = element.GetString(); break;
            case JsonValueKind.Number: n = element.GetSingle(); break;
            case JsonValueKind.Array:
                foreach (JsonElement item in element.EnumerateArray()) list.Add(new JSONObject(item));
                break;
            case JsonValueKind.Object:
                foreach (JsonProperty field in element.EnumerateObject()) {
                    fields[field.Name] = new JSONObject(field.Value);
                    list.Add(fields[field.Name]);
                }
                break;
        }
    }

    /// <summary>The field of that name, null when there is none.</summary>
    public JSONObject this[string key] {
        get {
            JSONObject value;
            return fields.TryGetValue(key, out value) ? value : null;
        }
    }
}
