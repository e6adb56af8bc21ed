/*
 * Greys its sprite while pressed and, on release, restores white, plays the Click sound and
 * answers the shared confirmation window with the confirm value.
 */
using UnityEngine;

public class ConfirmationButton : MonoBehaviour {
	public bool confirm;
	
	UISprite mySprite;
	
	void Start(){
		mySprite = GetComponent<UISprite>();
	}
	
	void OnPress(bool pressed){
		if(pressed){
			if(mySprite != null){
				mySprite.color = Color.gray;	
			}
			return;
		}
		if(mySprite != null){
			mySprite.color = Color.white;	
		}
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Click");
		
		ConfirmationWindow.Confirm(confirm);
	}
}
