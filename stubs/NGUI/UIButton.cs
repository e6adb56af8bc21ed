// Stand-in for NGUI's UIButton: current is the button whose click is being handled; the host sends the
// click with OnClick.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public static UIButton current;

	public string clickMessage;
	public GameObject clickTarget;

	void OnClick ()
	{
		current = this;
		if (clickTarget != null)
			clickTarget.SendMessage (clickMessage, SendMessageOptions.DontRequireReceiver);
		current = null;
	}
}
