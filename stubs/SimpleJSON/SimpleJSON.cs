// Stand-in for the SimpleJSON library: a read-only JSON node tree, parsed by System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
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
		public virtual string Value { get { return ""; } }
		public virtual int Count { get { return 0; } }
		public virtual JSONNode this[string key] { get { return JSONNull.Instance; } }
		public virtual JSONNode this[int index] { get { return JSONNull.Instance; } }

		public double AsDouble { get { double d; return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0; } }
		public float AsFloat { get { return (float)AsDouble; } }
		public long AsLong { get { long l; return long.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out l) ? l : (long)AsDouble; } }
		public int AsInt { get { return (int)AsLong; } }
		public bool AsBool { get { bool b; return bool.TryParse(Value, out b) ? b : AsDouble != 0; } }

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
		public override int Count { get { return items.Count; } }
		public override JSONNode this[string key] { get { JSONNode n; return items.TryGetValue(key, out n) ? n : JSONNull.Instance; } }
		public override JSONNode this[int index] { get { return index >= 0 && index < items.Count ? items.Values.ElementAt(index) : JSONNull.Instance; } }
	}

	public class JSONArray : JSONNode
	{
		internal readonly List<JSONNode> items = new List<JSONNode>();
		public override int Count { get { return items.Count; } }
		public override JSONNode this[int index] { get { return index >= 0 && index < items.Count ? items[index] : JSONNull.Instance; } }
	}

	public class JSONString : JSONNode
	{
		readonly string value;
		public JSONString(string value) { this.value = value; }
		public override string Value { get { return value; } }
	}

	public class JSONNumber : JSONNode
	{
		/// <summary>
		/// Keeps the number's text as written, so 1.50 stays "1.50" and 1e3 stays "1e3"; SimpleJSON
		/// keeps a double, whose Value would be "1.5" and "1000".
		/// </summary>
		readonly string text;
		public JSONNumber(string text) { this.text = text; }
		public override string Value { get { return text; } }
	}

	public class JSONBool : JSONNode
	{
		readonly bool value;
		public JSONBool(bool value) { this.value = value; }
		public override string Value { get { return value ? "true" : "false"; } }
	}

	public class JSONNull : JSONNode
	{
		public static readonly JSONNull Instance = new JSONNull();
	}
}
