// Stand-in for NGUI's UIScrollView: its horizontal scroll bar and the notice that it stopped moving, which
// the host raises with StoppedMoving.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification ();

	public OnDragNotification onStoppedMoving;
	public UIProgressBar horizontalScrollBar;

	public void StoppedMoving ()
	{
		if (onStoppedMoving != null)
			onStoppedMoving ();
	}
}
