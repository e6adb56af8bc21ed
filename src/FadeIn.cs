/*
 * Each enable fades a widget in while flying it from its resting position plus flyInOrigin back to
 * rest. The static Dismiss runs the reverse and then deactivates the object. Every enabled
 * instance joins one static trigger, so a single Dismiss sends all of them out, and deactivating
 * unsubscribes each one. Unscaled time keeps this running at a zero time scale.
 */
using UnityEngine;
using System.Collections;

public class FadeIn : MonoBehaviour {
	static GenericTrigger trigger;
	
	UIWidget myWidget;
	
	float fadeInTimer;
	float flyInTimer;
	
	public float fadeInSpeed;
	public float flyInSpeed;
	
	public Vector3 flyInOrigin;
	
	bool init;
	
	Vector3 origPos;
	Vector3 startPos;
	
	public GameObject scrollView;
	bool scrollViewed;
	
	public static void Dismiss(){
		if(trigger != null){
			trigger();	
		}
	}
	
	void OnEnable(){
		if(init == false){
			initialize();	
		}
		trigger += slideOut;
		StartCoroutine(tween());
	}
	
	void OnDisable(){
		trigger -= slideOut;
	}
	
	public void resetPos(){
		if(init == false){
			initialize();	
		}
		myWidget.cachedTransform.localPosition = origPos;	
	}
	
	public void initialize(){
		myWidget = GetComponent<UIWidget>();
		origPos = myWidget.cachedTransform.localPosition;
		
		startPos = origPos + flyInOrigin;
		
		scrollViewed = (scrollView != null);
		
		init = true;
	}
	
	System.Collections.IEnumerator tween(bool flyin = true){
		fadeInTimer = flyInTimer = 0;
		if(scrollViewed && flyin){
			scrollView.SetActive(false);	
		}
        // Loops until both timers pass 1. Lerp clamps, so the faster channel holds its end value
        // while the slower one finishes; at speed 2 a channel takes about half a second.
        while (fadeInTimer <= 1 || flyInTimer <= 1)
        {
            fadeInTimer += Time.unscaledDeltaTime * fadeInSpeed;
            flyInTimer += Time.unscaledDeltaTime * flyInSpeed;
			if(flyin){
				myWidget.alpha = Mathf.Lerp(0, 1, fadeInTimer);
				myWidget.cachedTransform.localPosition = Vector3.Lerp(startPos, origPos, flyInTimer);
				
			}else{
				myWidget.alpha = Mathf.Lerp(1, 0, fadeInTimer);
				myWidget.cachedTransform.localPosition = Vector3.Lerp(origPos, startPos, flyInTimer);
			}
            yield return null;
        }
		if(scrollViewed){
			scrollView.SetActive(flyin);	
		}
		if(!flyin){
			gameObject.SetActive(false);	
		}
	}
	
	void slideOut(){
		StartCoroutine(tween(false));	
	}
}
