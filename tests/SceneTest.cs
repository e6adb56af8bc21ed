using UnityEngine;

[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene, with the stand-ins and the save as new.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest ()
	{
		Engine.Reset ();
		P6Save.Reset ();
		typeof (SystemSettings.SettingData).GetField ("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue (null, null);
		ZallaDexLogin.GameServer.Reset ();
		DarkTonic.MasterAudio.MasterAudio.Clear ();
		UM_AdManager.Reset ();
		ZalladexIAP.IapController.Reset ();
	}

	/// <summary>
	/// A new object under parent, with the components added in order.
	/// </summary>
	protected static GameObject Make (string name, Transform parent, params System.Type[] components)
	{
		var go = new GameObject (name);
		if (parent != null)
			go.transform.parent = parent;
		foreach (System.Type type in components)
			go.AddComponent (type);
		return go;
	}

	/// <summary>
	/// A new object under parent with the one component T, which it returns; named after T unless a name is given.
	/// </summary>
	protected static T Make<T> (Transform parent = null, string name = null) where T : Component
	{
		return Make (name ?? typeof (T).Name, parent, typeof (T)).GetComponent<T> ();
	}
}
