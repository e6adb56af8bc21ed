/*
 * Greys its sprite while pressed and, on release, restores white, plays the Click sound and
 * toggles the linked fade bar.
 */
using UnityEngine;

public class FadeButton : MonoBehaviour {
	public FadeInOut fadeBar;
	
	UISprite mySprite;
	
	void Start(){
		mySprite = GetComponent<UISprite>();
	}
	
	void OnPress(bool pressed){
		if(pressed){
			mySprite.color = Color.gray;
			return;
		}
		mySprite.color = Color.white;
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Click");
		fadeBar.Toggle();
	}
}
