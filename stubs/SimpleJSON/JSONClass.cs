// Stand-in for SimpleJSON's JSONClass: a JSON object.
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON
{
	public class JSONClass : JSONNode
	{
		readonly Dictionary<string, JSONNode> items = new Dictionary<string, JSONNode> ();

		public override JSONNode this [string key] {
			get {
				JSONNode node;
				return items.TryGetValue (key, out node) ? node : new JSONLazyCreator (this, key);
			}
			set { items [key] = value; }
		}

		public override string ToString ()
		{
			var sb = new StringBuilder ("{");
			foreach (KeyValuePair<string, JSONNode> item in items)
				sb.Append (sb.Length > 1 ? "," : string.Empty).Append (System.Text.Json.JsonSerializer.Serialize (item.Key)).Append (':').Append (item.Value.ToString ());
			return sb.Append ('}').ToString ();
		}
	}
}
