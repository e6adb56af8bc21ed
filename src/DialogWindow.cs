using System.Collections.Generic;
using UnityEngine;
using TextLocalization;

/// <summary>
/// Shows queued dialogs one at a time on its label; Close answers the one shown and shows the next.
/// </summary>
public class DialogWindow : MonoBehaviour
{
	static DialogWindow instance;
	static readonly Queue<Dialog> queue = new Queue<Dialog> ();

	public UILabel label;
	public GameObject window;

	void Awake ()
	{
		instance = this;
		Show ();
	}

	public static void Add (Dialog dialog)
	{
		queue.Enqueue (dialog);
		if (queue.Count == 1)
			Show ();
	}

	public static void Close (bool result)
	{
		if (queue.Count == 0)
			return;
		Dialog closed = queue.Dequeue ();
		Show ();
		if (closed.callback != null)
			closed.callback (result);
	}

	static void Show ()
	{
		if (instance == null)
			return;
		instance.window.SetActive (queue.Count > 0);
		instance.label.text = queue.Count > 0 ? queue.Peek ().text : string.Empty;
	}
}
