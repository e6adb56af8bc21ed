/*
 * One dialog in the scene, reached through static calls that use the instance saved in Awake.
 * Create fills the text, shows the window and stores the callback, and Confirm hides the window
 * and then passes the chosen answer to that callback. The text-only overload clears the price row.
 * The cost overload shows the amount and enables only the icon that matches the currency.
 */
using UnityEngine;

public class ConfirmationWindow : MonoBehaviour {
	private static ConfirmationWindow instance;
	
	public UILabel description;
	public UILabel halfDes;
	public UILabel priceLabel;
	public UISprite gem;
	public UISprite coin;
	public GameObject window;
	public UILabel currencyLabel;
	
	/// <summary>
	/// Holds only the latest Create's callback, so a second Create before Confirm replaces the
	/// first.
	/// </summary>
	GenericCallback<bool> cb;
	
	void Awake(){
		instance = this;	
	}
	
	
	public static void Create(string text, GenericCallback<bool> callback){
		instance.description.text = text;
		instance.halfDes.text = string.Empty;
		instance.priceLabel.text = string.Empty;
		if(instance.gem != null){
			instance.gem.enabled = false;	
		}
		if(instance.coin != null){
			instance.coin.enabled = false;	
		}
		if(instance.currencyLabel != null){
			instance.currencyLabel.text = string.Empty;	
		}
		instance.window.SetActive(true);
		instance.cb = callback;
	}
	
	public static void Create(string text,ItemCost cost, GenericCallback<bool> callback){
		instance.description.text = string.Empty;
		instance.halfDes.text = text;
		instance.priceLabel.text = cost.amount.ToString();
		if(instance.gem != null){
			instance.gem.enabled = cost.currency == InGameCurrency.gem;	
		}
		if(instance.coin != null){
			instance.coin.enabled = cost.currency == InGameCurrency.coin;	
		}
		if(instance.currencyLabel != null){
			instance.currencyLabel.text = cost.currency == InGameCurrency.gem ? "gem" : "coin";	
		}
		instance.window.SetActive(true);
		instance.cb = callback;
	}
	
	public static void Confirm(bool confirm){
		instance.window.SetActive(false);
		if(instance.cb != null){
			instance.cb(confirm);	
		}
	}
}
