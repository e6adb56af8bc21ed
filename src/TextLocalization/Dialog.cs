namespace TextLocalization
{
	/// <summary>
	/// A dialog's text and the callback that gets its answer.
	/// </summary>
	public class Dialog
	{
		public string text;
		public GenericCallback<bool> callback;

		public Dialog (string text, GenericCallback<bool> callback)
		{
			this.text = text;
			this.callback = callback;
		}
	}
}
