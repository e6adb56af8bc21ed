// Stand-in for the Android native dialog plug-in: the last dialog created waits for the host's Answer.
using System;

public class AndroidDialog
{
	public static AndroidDialog current;

	public string title, message, yes, no;

	public event Action<AndroidDialogResult> ActionComplete;

	public static AndroidDialog Create (string title, string message, string yes, string no)
	{
		current = new AndroidDialog { title = title, message = message, yes = yes, no = no };
		return current;
	}

	public void Answer (AndroidDialogResult result)
	{
		current = null;
		if (ActionComplete != null)
			ActionComplete (result);
	}
}
