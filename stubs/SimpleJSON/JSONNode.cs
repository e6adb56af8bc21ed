// Stand-in for SimpleJSON's JSONNode: a value read and written by key; every value is kept as text, and the
// parsing is handed to System.Text.Json.
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		public virtual string Value { get; set; }

		public virtual JSONNode this [string key] {
			get { return new JSONLazyCreator (this, key); }
			set { }
		}

		public int AsInt {
			get {
				int v;
				return int.TryParse (Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : (int)AsFloat;
			}
			set { Value = value.ToString (CultureInfo.InvariantCulture); }
		}

		public float AsFloat {
			get {
				float v;
				return float.TryParse (Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f;
			}
			set { Value = value.ToString ("R", CultureInfo.InvariantCulture); }
		}

		public static implicit operator JSONNode (string s)
		{
			return new JSONData (s);
		}

		public static implicit operator string (JSONNode node)
		{
			return ReferenceEquals (node, null) ? null : node.Value;
		}

		public static bool operator == (JSONNode a, object b)
		{
			bool an = ReferenceEquals (a, null) || a is JSONLazyCreator;
			if (b == null)
				return an;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (JSONNode a, object b)
		{
			return !(a == b);
		}

		public override bool Equals (object obj)
		{
			return this == obj;
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		public override string ToString ()
		{
			return JsonSerializer.Serialize (Value);
		}

		public static JSONNode Parse (string json)
		{
			using (JsonDocument doc = JsonDocument.Parse (json))
				return From (doc.RootElement);
		}

		static JSONNode From (JsonElement e)
		{
			if (e.ValueKind == JsonValueKind.Object) {
				var node = new JSONClass ();
				foreach (JsonProperty p in e.EnumerateObject ())
					node [p.Name] = From (p.Value);
				return node;
			}
			if (e.ValueKind == JsonValueKind.String)
				return new JSONData (e.GetString ());
			// An array is not built into nodes here but kept as one value holding its raw text,
			// where SimpleJSON makes a JSONArray of its items.
			return new JSONData (e.ValueKind == JsonValueKind.Null ? null : e.GetRawText ());
		}
	}
}
