// Stand-in for the SimpleJSON library: a read-only JSON node tree, parsed by System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
	public enum JSONNodeType { Array, Object, String, Number, NullValue, Boolean }

	public static class JSON
	{
		// Broken text throws System.Text.Json.JsonException.
		public static JSONNode Parse(string text)
		{
			var options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
			using (var doc = JsonDocument.Parse(text, options))
				return From(doc.RootElement);
		}

		static JSONNode From(JsonElement e)
		{
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				var obj = new JSONObject();
				foreach (var p in e.EnumerateObject())
					obj.items[p.Name] = From(p.Value);
				return obj;
			case JsonValueKind.Array:
				var arr = new JSONArray();
				foreach (var item in e.EnumerateArray())
					arr.items.Add(From(item));
				return arr;
			case JsonValueKind.String: return new JSONString(e.GetString());
			case JsonValueKind.Number: return new JSONNumber(e.GetRawText());
			case JsonValueKind.True: return new JSONBool(true);
			case JsonValueKind.False: return new JSONBool(false);
			default: return JSONNull.Instance;
			}
		}
	}

	// A missing key or index gives the null node: it equals null, its Value is "" and its numbers are 0.
	public abstract class JSONNode
	{
		public abstract JSONNodeType Tag { get; }
		public virtual string Value { get { return ""; } }
		public virtual int Count { get { return 0; } }
		public virtual JSONNode this[string key] { get { return JSONNull.Instance; } }
		public virtual JSONNode this[int index] { get { return JSONNull.Instance; } }
		public virtual IEnumerable<JSONNode> Children { get { return Enumerable.Empty<JSONNode>(); } }
		public virtual IEnumerable<string> Keys { get { return Enumerable.Empty<string>(); } }

		public bool IsArray { get { return Tag == JSONNodeType.Array; } }
		public bool IsObject { get { return Tag == JSONNodeType.Object; } }
		public bool IsString { get { return Tag == JSONNodeType.String; } }
		public bool IsNumber { get { return Tag == JSONNodeType.Number; } }
		public bool IsBoolean { get { return Tag == JSONNodeType.Boolean; } }
		public bool IsNull { get { return Tag == JSONNodeType.NullValue; } }

		public double AsDouble { get { double d; return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0; } }
		public float AsFloat { get { return (float)AsDouble; } }
		public long AsLong { get { long l; return long.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out l) ? l : (long)AsDouble; } }
		public int AsInt { get { return (int)AsLong; } }
		public bool AsBool { get { bool b; return bool.TryParse(Value, out b) ? b : AsDouble != 0; } }
		public JSONArray AsArray { get { return this as JSONArray; } }
		public JSONObject AsObject { get { return this as JSONObject; } }

		public static implicit operator string(JSONNode node) { return node is null ? null : node.Value; }

		public static bool operator ==(JSONNode a, object b)
		{
			if (ReferenceEquals(a, b))
				return true;
			return (a is null || a is JSONNull) && (b is null || b is JSONNull);
		}
		public static bool operator !=(JSONNode a, object b) { return !(a == b); }
		public override bool Equals(object obj) { return this == obj; }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class JSONObject : JSONNode
	{
		internal readonly Dictionary<string, JSONNode> items = new Dictionary<string, JSONNode>();
		public override JSONNodeType Tag { get { return JSONNodeType.Object; } }
		public override int Count { get { return items.Count; } }
		public override JSONNode this[string key] { get { JSONNode n; return items.TryGetValue(key, out n) ? n : JSONNull.Instance; } }
		public override JSONNode this[int index] { get { return index >= 0 && index < items.Count ? items.Values.ElementAt(index) : JSONNull.Instance; } }
		public override IEnumerable<JSONNode> Children { get { return items.Values; } }
		public override IEnumerable<string> Keys { get { return items.Keys; } }
		public override string ToString() { return "{" + string.Join(",", items.Select(p => JsonSerializer.Serialize(p.Key) + ":" + p.Value)) + "}"; }
	}

	public class JSONArray : JSONNode
	{
		internal readonly List<JSONNode> items = new List<JSONNode>();
		public override JSONNodeType Tag { get { return JSONNodeType.Array; } }
		public override int Count { get { return items.Count; } }
		public override JSONNode this[int index] { get { return index >= 0 && index < items.Count ? items[index] : JSONNull.Instance; } }
		public override IEnumerable<JSONNode> Children { get { return items; } }
		public override string ToString() { return "[" + string.Join(",", items) + "]"; }
	}

	public class JSONString : JSONNode
	{
		readonly string value;
		public JSONString(string value) { this.value = value; }
		public override JSONNodeType Tag { get { return JSONNodeType.String; } }
		public override string Value { get { return value; } }
		public override string ToString() { return JsonSerializer.Serialize(value); }
	}

	public class JSONNumber : JSONNode
	{
		readonly string text;
		public JSONNumber(string text) { this.text = text; }
		public override JSONNodeType Tag { get { return JSONNodeType.Number; } }
		public override string Value { get { return text; } }
		public override string ToString() { return text; }
	}

	public class JSONBool : JSONNode
	{
		readonly bool value;
		public JSONBool(bool value) { this.value = value; }
		public override JSONNodeType Tag { get { return JSONNodeType.Boolean; } }
		public override string Value { get { return value ? "true" : "false"; } }
		public override string ToString() { return Value; }
	}

	public class JSONNull : JSONNode
	{
		public static readonly JSONNull Instance = new JSONNull();
		public override JSONNodeType Tag { get { return JSONNodeType.NullValue; } }
		public override string ToString() { return "null"; }
	}
}
