// Stand-in for UnityEngine.Resources and TextAsset (Unity engine): loads text files from the Resources folder
// beside the program.
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static T Load<T> (string path) where T : Object
		{
			string file = Path.Combine (System.AppContext.BaseDirectory, "Resources", path + ".txt");
			if (typeof(T) != typeof(TextAsset) || !File.Exists (file))
				return null;
			return new TextAsset (File.ReadAllText (file)) as T;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }

		public TextAsset (string text)
		{
			this.text = text;
		}
	}
}
