using UnityEngine;

/// <summary>
/// Logs the sorting layer ID at start; needs a SpriteRenderer on this object.
/// </summary>
public class testSortID : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Debug.Log(GetComponent<SpriteRenderer>().sortingLayerID);
	}

}
