/*
 * On-screen keyboard target that appends to or trims the text of one active label among inputs and
 * marks the selectableItem above the active label as selected. Start must run with a nonempty
 * inputs array before type, backSpace or setInput, since all three use the active label.
 */
using UnityEngine;

public class VRInput : MonoBehaviour {
    public UILabel[] inputs;
    private UILabel inputingLabel;
    private int index;

    public void type(string text) {
        this.inputingLabel.text += text;
    }

    public void backSpace() {
        int len = this.inputingLabel.text.Length;
        if (len < 1)
            return;
        char[] list = this.inputingLabel.text.ToCharArray();
        string newResult = string.Empty;
        // Copies every character except the last.
        for (int i = 0; i < list.Length - 1;++i)
            newResult += list[i];
        this.inputingLabel.text = newResult;
    }

    public void setInput(UILabel label) {
        this.inputingLabel.GetComponentInParent<selectableItem>().isSelected = false;
        this.inputingLabel = label;
        label.GetComponentInParent<selectableItem>().isSelected = true;
        // A label not found in inputs still becomes active but leaves index unchanged.
        for (int i = 0; i < this.inputs.Length; ++i) {
            if (this.inputs[i] == label) {
                this.index = i;
                break;
            }
        }
    }

	// Use this for initialization
	void Start () {
        if (this.inputs.Length > 0) {
            // index starts at 0, so the first label is active by default.
            this.inputingLabel = this.inputs[this.index];
            this.inputingLabel.GetComponentInParent<selectableItem>().isSelected = true;
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
