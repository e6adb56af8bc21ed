/*
 * Lazily creates one persistent object that, while activated, watches for the Escape key (the
 * Android back button) and asks the player to confirm quitting. The showing flag blocks further
 * prompts until the dialog callback clears it.
 */
using UnityEngine;

public class AndroidQuitDialog : MonoBehaviour
{
	public bool activated;

	static AndroidQuitDialog _instance;

	public bool showing;

	public static void SetActive (bool on)
	{
		// The first call builds the host object, which survives scene loads; later calls only
		// change the flag.
		if (_instance == null) {

			GameObject go = new GameObject ();

			go.name = "Android ESC";

			DontDestroyOnLoad (go);

			_instance = go.AddComponent<AndroidQuitDialog> ();
		}

		_instance.activated = on;
	}

	private void Update ()
	{
		if (!activated || showing)
			return;

		if (Input.GetKeyUp (KeyCode.Escape)) {
			showing = true;
			AndroidDialog dia = AndroidDialog.Create ("QuitGame", "Are you sure you want to quit?", "Yes", "No");
			dia.ActionComplete += onDiagClose;
		}
	}

	void onDiagClose (AndroidDialogResult e)
	{
		switch (e) {
		case AndroidDialogResult.YES:
			Application.Quit ();
			break;
		case AndroidDialogResult.NO:

			break;
		}

		// Cleared for either answer, so the next Escape press can open a new prompt.
		showing = false;
	}
}
