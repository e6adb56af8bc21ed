/*
 * On enable, unless the default panel is already active, deactivates every other direct child and
 * then activates the default.
 */
using UnityEngine;

public class DefaultPanelSelect : MonoBehaviour {
	public Transform defaultPanel;
	
	protected virtual void OnEnable(){
		if(defaultPanel.gameObject.activeSelf){
			return;	
		}
		Transform parent = transform;
		for(int i=0;i<parent.childCount;i++){
			Transform trans = parent.GetChild(i);
			if(trans != defaultPanel){
				trans.gameObject.SetActive(false);	
			}
		}
		defaultPanel.gameObject.SetActive(true);
	}
}
