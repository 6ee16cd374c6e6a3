// Stand-in for the JSONObject library (global namespace): a JSON tree parsed with System.Text.Json,
// read through indexers, fields and GetField, printed back as JSON text.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json;

public class JSONObject
{
    public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL, BAKED }
    public delegate void FieldNotFound(string name);

    public Type type = Type.NULL;
    public List<JSONObject> list;
    public List<string> keys;
    public string str;
    public bool b;
    double number;
    static readonly JsonSerializerOptions plain = new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    public float n => (float)number;
    public float f => (float)number;
    public int i => (int)number;
    public int Count => list?.Count ?? 0;

    public JSONObject(Type t)
    {
        type = t;
        if (t == Type.OBJECT || t == Type.ARRAY) list = new List<JSONObject>();
        if (t == Type.OBJECT) keys = new List<string>();
    }

    /// <summary>Parses JSON text; text that is not JSON gives a NULL object.</summary>
    public JSONObject(string str)
    {
        try
        {
            using var doc = JsonDocument.Parse(str ?? "", new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
            From(doc.RootElement);
        }
        catch (JsonException) { type = Type.NULL; }
    }

    JSONObject(JsonElement e) => From(e);

    void From(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                type = Type.OBJECT;
                keys = new List<string>();
                list = new List<JSONObject>();
                foreach (var p in e.EnumerateObject()) { keys.Add(p.Name); list.Add(new JSONObject(p.Value)); }
                break;
            case JsonValueKind.Array:
                type = Type.ARRAY;
                list = e.EnumerateArray().Select(x => new JSONObject(x)).ToList();
                break;
            case JsonValueKind.String: type = Type.STRING; str = e.GetString(); break;
            case JsonValueKind.Number: type = Type.NUMBER; number = e.GetDouble(); break;
            case JsonValueKind.True: case JsonValueKind.False: type = Type.BOOL; b = e.GetBoolean(); break;
            default: type = Type.NULL; break;
        }
    }

    public JSONObject this[int index] => list != null && index >= 0 && index < list.Count ? list[index] : null;

    public JSONObject this[string index]
    {
        get { int k = keys?.IndexOf(index) ?? -1; return k >= 0 ? list[k] : null; }
    }

    public bool GetField(ref string field, string name, FieldNotFound fail = null)
    {
        var v = this[name];
        if (v != null && v.type == Type.STRING) { field = v.str; return true; }
        fail?.Invoke(name);
        return false;
    }

    /// <summary>Freezes the object into its JSON text.</summary>
    public void Bake()
    {
        if (type == Type.BAKED) return;
        str = ToString();
        type = Type.BAKED;
        list = null;
        keys = null;
    }

    public override string ToString()
    {
        var sb = new StringBuilder();
        Print(sb);
        return sb.ToString();
    }

    void Print(StringBuilder sb)
    {
        switch (type)
        {
            case Type.BAKED: sb.Append(str); break;
            case Type.STRING: sb.Append(JsonSerializer.Serialize(str, plain)); break;
            case Type.NUMBER: sb.Append(!double.IsFinite(number) ? "null" : number == (float)number ? ((float)number).ToString("R", CultureInfo.InvariantCulture) : number.ToString("R", CultureInfo.InvariantCulture)); break;
            case Type.BOOL: sb.Append(b ? "true" : "false"); break;
            case Type.OBJECT:
            case Type.ARRAY:
                sb.Append(type == Type.OBJECT ? '{' : '[');
                for (int k = 0; k < list.Count; k++)
                {
                    if (k > 0) sb.Append(',');
                    if (type == Type.OBJECT) sb.Append(JsonSerializer.Serialize(keys[k], plain)).Append(':');
                    if (list[k] == null) sb.Append("null"); else list[k].Print(sb);
                }
                sb.Append(type == Type.OBJECT ? '}' : ']');
                break;
            default: sb.Append("null"); break;
        }
    }

    /// <summary>
    /// A NULL-type object converts to false here as well as a null reference; the library's
    /// operator tests only for null.
    /// </summary>
    public static implicit operator bool(JSONObject o) => o != null && o.type != Type.NULL;
}
