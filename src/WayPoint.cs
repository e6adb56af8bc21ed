using UnityEngine;

public class WayPoint : MonoBehaviour{
    private BoxCollider col;

	// Use this for initialization
	void Awake () {
        // Runs in Awake and needs a MapComponent on a parent.
        this.GetComponentInParent<MapComponent>().waypointRegister(this.transform);
        this.col = this.GetComponent<BoxCollider>();
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
