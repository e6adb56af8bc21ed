/*
 * Counts outstanding Show calls and keeps the loading label visible until as many Hide calls bring
 * the count back to zero; extra Hides stop at zero.
 */
using UnityEngine;

public class Loading : MonoBehaviour {
	static Loading instance;
	
	public GameObject loadingLabel;
	
	int showCount;
	
	void Awake(){
		instance = this;	
	}
	
	public static void Show(){
		instance.showCount++;
		instance.loadingLabel.SetActive(true);
	}
	
	public static void Hide(){
		instance.showCount--;
		if(instance.showCount < 0){
			instance.showCount = 0;	
		}
		if(instance.showCount == 0){
			instance.loadingLabel.SetActive(false);	
		}
	}
}
