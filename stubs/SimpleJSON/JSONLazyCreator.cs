// Stand-in for SimpleJSON's JSONLazyCreator: a missing key that reads as null and joins its parent once a
// value is set on it.
namespace SimpleJSON
{
	public class JSONLazyCreator : JSONNode
	{
		readonly JSONNode parent;
		readonly string key;

		public JSONLazyCreator (JSONNode parent, string key)
		{
			this.parent = parent;
			this.key = key;
		}

		public override string Value {
			get { return null; }
			set { parent [key] = new JSONData (value); }
		}
	}
}
