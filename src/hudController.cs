using UnityEngine;

/// <summary>
/// The one HUD of the scene, reached through static calls: HP bar, ammo, radar, cursor mode and the result
/// panel.
/// </summary>
public class hudController : MonoBehaviour
{
	static hudController instance;

	public UIProgressBar hpBar;
	public UILabel ammoLabel;
	public Transform radarArrow;
	public GameObject resultPanel;

	cursorMode mode = cursorMode.CrossHair;

	void Awake ()
	{
		instance = this;
	}

	public static void updateHPBar (float value)
	{
		instance.hpBar.value = value;
	}

	public static void updateAmmo (string ammo)
	{
		instance.ammoLabel.text = ammo;
	}

	public static void reload ()
	{
		instance.ammoLabel.text = "reload";
	}

	/// <summary>
	/// Turns the radar arrow by the signed angle from the camera's forward to the walking direction,
	/// clockwise seen from above.
	/// </summary>
	public static void radarRotate (Vector3 forward, Vector3 direction)
	{
		float angle = Vector3.Angle (forward, direction);
		if (Vector3.Cross (forward, direction).y < 0f)
			angle = -angle;
		instance.radarArrow.localRotation = Quaternion.Euler (0f, 0f, -angle);
	}

	public static void changeCursorMode (cursorMode newMode)
	{
		instance.mode = newMode;
	}

	public static cursorMode getCursorMode ()
	{
		return instance.mode;
	}

	public static void showResult ()
	{
		instance.resultPanel.SetActive (true);
	}

	public static void hideResult ()
	{
		instance.resultPanel.SetActive (false);
	}
}
