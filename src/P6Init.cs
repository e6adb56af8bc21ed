using UnityEngine;

/// <summary>
/// The game's start object: loads the save, takes the server's stats and sets going the purchase handler,
/// the quit dialog and the ads.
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
		P6Save.UpdateStats (ZallaDexLogin.GameServer.playerStats);
		ZalladexIAP.IapController.instance.OnTransactionComplete = P6Mall.OnTransactionCompleted;
		AndroidQuitDialog.SetActive (true);
		TelroTro.AdsController.init ();
	}
}
