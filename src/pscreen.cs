using UnityEngine;

public class pscreen : MonoBehaviour {
	public pscreen() : base() {
	}
}
