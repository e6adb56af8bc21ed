using UnityEngine;

/// <summary>
/// A gem pack's button: pressed, it offers its pack in the shop.
/// </summary>
public class BuyGemBut : MonoBehaviour
{
	public static BuyGemBut selectedGem;

	public string sku;
	public string price;

	P6Mall mall;

	void Start ()
	{
		mall = GetComponentInParent<P6Mall> ();
	}

	void OnPress (bool pressed)
	{
		if (pressed)
			return;
		selectedGem = this;
		mall.setGemInfo (sku, price);
	}
}
