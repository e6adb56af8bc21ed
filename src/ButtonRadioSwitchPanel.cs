using UnityEngine;

/// <summary>
/// A tab button: switching it on shows its panel and hides the panels of its sibling buttons.
/// </summary>
public class ButtonRadioSwitchPanel : MonoBehaviour
{
	public GameObject panel;

	public void switchOn ()
	{
		foreach (Transform sibling in transform.parent) {
			ButtonRadioSwitchPanel button = sibling.GetComponent<ButtonRadioSwitchPanel> ();
			if (button != null && button != this)
				button.panel.SetActive (false);
		}
		panel.SetActive (true);
	}

	public void OnPress (bool pressed)
	{
		if (pressed)
			switchOn ();
	}
}
