/*
 * Each enable slides the object from its resting position plus flyInOrigin back to rest. The
 * static Dismiss slides every enabled instance out through their shared trigger and then
 * deactivates each one. Unscaled time keeps the slide running at a zero time scale. An optional
 * scroll view is hidden during the fly-in and ends active only after a finished fly-in.
 */
using UnityEngine;
using System.Collections;

public class SlideIn : MonoBehaviour {
	static GenericTrigger trigger;
	
	float flyInTimer;
	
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
	
	public void initialize(){
		origPos = transform.localPosition;
		
		startPos = origPos + flyInOrigin;
		
		init = true;
		
		scrollViewed = (scrollView != null);
	}
	
	System.Collections.IEnumerator tween(bool flyin = true){
		flyInTimer = 0;
		if(scrollViewed && flyin){
			scrollView.SetActive(false);	
		}
        while (flyInTimer <= 1)
        {
            flyInTimer += Time.unscaledDeltaTime * flyInSpeed;
			if(flyin){
				transform.localPosition = Vector3.Lerp(startPos, origPos, flyInTimer);
				
			}else{
				transform.localPosition = Vector3.Lerp(origPos, startPos, flyInTimer);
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
