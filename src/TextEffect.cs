using UnityEngine;

/// <summary>
/// Shows a notice on its label and fades it out.
/// </summary>
public class TextEffect : MonoBehaviour
{
	static TextEffect instance;

	public UILabel label;
	public float fadeSpeed = 0.5f;

	void Awake ()
	{
		instance = this;
	}

	public static void Notice (string text)
	{
		instance.label.text = text;
		instance.label.FadeOut (instance.fadeSpeed);
	}
}
