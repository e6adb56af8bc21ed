// Stand-in for SimpleJSON's JSONData: a plain value.
namespace SimpleJSON
{
	public class JSONData : JSONNode
	{
		public JSONData (string value)
		{
			Value = value;
		}
	}
}
