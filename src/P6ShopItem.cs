/*
 * Shop entry that, on press release, becomes the single selected item shared by all entries and
 * passes its gun index and cost to the enclosing mall. Each frame, every entry dims itself while
 * another entry is selected.
 */
using UnityEngine;

public class P6ShopItem : MonoBehaviour {
    public static P6ShopItem selectedItem = null;
    public int cost;
    public InGameCurrency type;
    private UITexture texture;
    private P6Mall mall;

    private void OnPress(bool pressed) {
        if (pressed)
            return;
        selectedItem = this;
        if (this.mall == null)
            return;
        // The GameObject name must be an integer string, used as the gun index, or int.Parse
        // throws.
        this.mall.selectGun(int.Parse(this.gameObject.name), new ItemCost(this.type, this.cost));
    }

    private void Start() {
        this.texture = this.GetComponent<UITexture>();
        this.mall = this.GetComponentInParent<P6Mall>();
    }

    private void Update() {
        if (this.texture == null)
            return;
        if (selectedItem == null || selectedItem == this) {
            this.texture.color = Color.white;
        }
        else {
            // Dimmed only when some other item is selected; with none selected all entries are
            // white.
            this.texture.color = new Color(0.2f, 0.2f, 0.2f);
        }
    }
}
