using UnityEngine;

public class P6Tab : MonoBehaviour {
    private UILabel label;

	// Use this for initialization
	void Start () {
        label = GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// 選擇或取消此Tab
    /// </summary>
    public void select(bool selected) {
        if (this.label != null) {
            this.label.color = selected ? new Color(1f, 0, 0) : new Color(0.7f, 0, 0);
        }
        foreach (Transform child in this.transform) {
            child.gameObject.SetActive(selected);
        }
    }
}
