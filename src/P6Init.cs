using UnityEngine;

/// <summary>
/// The game's start object: loads the save and sets going the purchase handler, the quit dialog and the
/// ads.
/// </summary>
public class P6Init : MonoBehaviour
{
	public static P6Init instance;

	public GameObject gameMenu;

	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		P6Save.load ();
		ZalladexIAP.IapController.instance.OnTransactionComplete = P6Mall.OnTransactionCompleted;
		AndroidQuitDialog.SetActive (true);
		TelroTro.AdsController.init ();
	}
}
