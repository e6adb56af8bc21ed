using UnityEngine;

public class ProgressBarColor : MonoBehaviour {
	public UISprite sprite;
	public Gradient gradient;
	
	UIProgressBar mBar;
	
	// Use this for initialization
	void Start () {
		mBar = GetComponent<UIProgressBar>();
		Update();
	}
	
	// Update is called once per frame
	void Update () {
		// Bar value 0..1 picks the gradient colour, e.g. 0.5 gives the midpoint.
		sprite.color = gradient.Evaluate(mBar.value);
	}
}
