// Stand-in for the offerwall plug-in's button: pays gems to the registered callback only when a test's own
// call says so.
public class OfferwallButton
{
	static System.Action<int> gemCallback;

	public static void SetGemCallback (System.Action<int> callback)
	{
		gemCallback = callback;
	}

	public static void Reward (int gem)
	{
		if (gemCallback != null)
			gemCallback (gem);
	}
}
