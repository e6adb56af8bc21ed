/*
 * Shows each arrow only while the horizontal scroll bar is more than 2% from that end, and
 * rechecks on every enable and whenever the scroll view stops moving.
 */
using UnityEngine;

public class ScrollViewArrows : MonoBehaviour {
	public UIScrollView myScrollView;
	public GameObject leftArrow;
	public GameObject rightArrow;
	
	bool inited;
	
	// Use this for initialization
	void OnEnable() {
		if(!inited){
			// The flag stops repeated enables from subscribing stopped more than once.
			inited = true;
			myScrollView.onStoppedMoving += stopped;	
		}
		stopped();
	}
	
	void OnDestroy(){
		myScrollView.onStoppedMoving -= stopped;
	}
	
	void stopped(){
		if(myScrollView.horizontalScrollBar.value < 0.02f){
			leftArrow.SetActive(false);	
		}else{
			leftArrow.SetActive(true);	
		}
		if(myScrollView.horizontalScrollBar.value > 0.98f){
			rightArrow.SetActive(false);	
		}else{
			rightArrow.SetActive(true);	
		}
	}
}
