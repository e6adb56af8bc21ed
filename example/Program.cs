using UnityEngine;

/// <summary>
/// The start: builds the demo scene, plays a run to its result and prints what the game put on its labels.
/// </summary>
public static class Program
{
	public static void Main ()
	{
		DemoScene scene = DemoScene.Build ();
		bool ended = scene.Play (180f);
		System.Console.WriteLine (ended ? "Run ended after " + Time.time.ToString ("F1") + " s" : "No result within the time limit");
		System.Console.WriteLine ("Result: " + scene.winLabel.text);
		System.Console.WriteLine ("Zombies killed: " + scene.zombieNums.text);
		System.Console.WriteLine ("Rooms passed: " + GameMain.Instance.roomPassed);
		System.Console.WriteLine ("Ammo: " + scene.ammoLabel.text);
	}
}
