/*
 * On every enable, sends a press and then a release OnPress message to this object, as a tap
 * would; missing receivers are allowed.
 */
using UnityEngine;

public class DefaultButton : MonoBehaviour
{
	private void OnEnable ()
	{
		gameObject.SendMessage ("OnPress", true, SendMessageOptions.DontRequireReceiver);
		gameObject.SendMessage ("OnPress", false, SendMessageOptions.DontRequireReceiver);
	}
}
