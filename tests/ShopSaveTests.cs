using UnityEngine;
using Xunit;
using ZallaDexLogin;
using SystemSettings;
using ZalladexIAP;

public class ShopSaveTests : SceneTest
{
	GameObject menu, win, spin;
	P6Mall mall;
	ConfirmationWindow cw;
	ConfirmationButton yes;
	TextEffect fx;
	P6ShopItem item;
	BuyGemBut gemBut;
	UIButton gemTab;

	/// <summary>
	/// The root stays inactive while every field is filled, because Unity does not wake components
	/// under an inactive object; activating it and running one frame lets the mall start with its
	/// labels, buttons and tabs already set.
	/// </summary>
	void Shop ()
	{
		menu = Make ("menu", null);
		Make<P6Init> ().gameMenu = menu;
		cw = Make<ConfirmationWindow> ();
		cw.description = Make<UILabel> (); cw.halfDes = Make<UILabel> (); cw.priceLabel = Make<UILabel> ();
		cw.gem = Make<UISprite> (); cw.coin = Make<UISprite> ();
		cw.window = win = Make ("win", null);
		yes = Make<ConfirmationButton> ();
		Make<Loading> ().loadingLabel = spin = Make ("spin", null);
		fx = Make<TextEffect> ();
		fx.label = Make<UILabel> ();
		var root = Make ("root", null);
		root.SetActive (false);
		mall = Make<P6Mall> (root.transform);
		mall.gemNums = Make<UILabel> (); mall.coinNums = Make<UILabel> (); mall.costLabel = Make<UILabel> ();
		mall.gemCost = Make<UILabel> (); mall.cantBuyMessage = Make<UILabel> ();
		mall.buyGunBtn = Make ("buyGun", null); mall.buyGemBtn = Make ("buyGem", null);
		var guns = Make ("guns", mall.transform, typeof (P6Tab));
		gemTab = Make ("gems", mall.transform, typeof (P6Tab), typeof (UIButton)).GetComponent<UIButton> ();
		gemTab.clickTarget = mall.gameObject;
		gemTab.clickMessage = "changeTab";
		mall.shopTabs = new[] { guns.GetComponent<P6Tab> (), gemTab.GetComponent<P6Tab> () };
		// The gun item costs 30 gems, more than the 10 the player starts with, so the first press
		// below is refused.
		item = Make ("2", guns.transform, typeof (P6ShopItem)).GetComponent<P6ShopItem> ();
		item.cost = 30;
		item.type = InGameCurrency.gem;
		gemBut = Make<BuyGemBut> (gemTab.transform);
		gemBut.sku = "x.gem.60";
		root.SetActive (true);
		Engine.Frame ();
	}

	[Fact] // Gun shop: select, decline, confirm buys on the server, tabs, game menu.
	public void GunShop ()
	{
		Shop ();
		Assert.False (menu.activeSelf);
		// A press counts only on release, hence the false argument.
		item.SendMessage ("OnPress", false);
		Assert.Equal ("Not enough gem", mall.cantBuyMessage.text);
		Assert.False (mall.buyGunBtn.activeSelf);
		item.type = InGameCurrency.coin;
		item.SendMessage ("OnPress", false);
		Assert.Equal ("Not enough coin", mall.cantBuyMessage.text);
		item.type = InGameCurrency.gem;
		// This brings gems from 10 to 50, which covers the cost of 30.
		P6Save.earnCurrency (InGameCurrency.gem, 40);
		item.SendMessage ("OnPress", false);
		Assert.True (mall.buyGunBtn.activeSelf);
		Assert.Equal ("30", mall.gemCost.text);
		mall.buyGun ();
		Assert.True (win.activeSelf);
		// The button's confirm flag is still false, so this declines: the window closes, no gun
		// unlocks and the 50 gems stay.
		yes.SendMessage ("OnPress", false);
		Assert.False (win.activeSelf);
		Assert.Equal (0, (int)P6Save.instance.gunUnlock);
		Assert.Equal (50, P6Save.instance.realGem);
		yes.confirm = true;
		mall.buyGun ();
		yes.SendMessage ("OnPress", false);
		Assert.Equal (4, GameServer.playerStats ["gunUnlock"].AsInt);
		Assert.Equal (20, P6Save.instance.realGem);
		Assert.Equal ("20", mall.gemNums.text);
		Assert.False (spin.activeSelf);
		Assert.True (PlayerPrefs.HasKey ("data"));
		item.SendMessage ("OnPress", false);
		Assert.Equal ("Unlocked", mall.cantBuyMessage.text);
		gemTab.SendMessage ("OnClick");
		Assert.False (item.gameObject.activeSelf);
		Assert.True (gemBut.gameObject.activeSelf);
		// Closing the shop's root brings the game menu, hidden while the shop was open, back.
		mall.transform.parent.gameObject.SetActive (false);
		Assert.True (menu.activeSelf);
	}

	[Fact] // Gem shop: offer a pack, the IAP stand-in pays nothing, a completed purchase and the offerwall credit gems.
	public void GemShop ()
	{
		Shop ();
		gemTab.SendMessage ("OnClick");
		gemBut.SendMessage ("OnPress", false);
		Assert.Same (gemBut, BuyGemBut.selectedGem);
		Assert.True (mall.buyGemBtn.activeSelf);
		mall.buyGem ();
		Assert.Equal ("x.gem.60", IapController.instance.lastSku);
		Assert.Equal (10, P6Save.instance.realGem);
		Assert.Null (BuyGemBut.selectedGem);
		Assert.False (mall.buyGemBtn.activeSelf);
		// Completing the purchase adds 600, so the label reads 610; the offerwall's 50 then makes
		// 660.
		IapController.instance.CompletePurchase ("x.gem.60");
		Assert.Equal ("610", mall.gemNums.text);
		OfferwallButton.Reward (50);
		Assert.Equal (660, P6Save.instance.realGem);
		Assert.Equal ("earn 50 gem", fx.label.text);
		// The floating text fades out within three seconds.
		Engine.Run (3);
		Assert.Equal (0f, fx.label.alpha);
	}

	[Fact] // Confirmation window with text and with a cost; Loading held by two callers.
	public void ConfirmAndLoading ()
	{
		Shop ();
		bool? got = null;
		ConfirmationWindow.Create ("Sure?", r => got = r);
		Assert.Equal ("Sure?", cw.description.text);
		Assert.False (cw.gem.enabled || cw.coin.enabled);
		yes.confirm = true;
		yes.SendMessage ("OnPress", false);
		Assert.True (got);
		Assert.False (win.activeSelf);
		// With a cost, the text moves to the half-width label and only the coin icon shows.
		ConfirmationWindow.Create ("Buy", new ItemCost (InGameCurrency.coin, 5), r => got = r);
		Assert.True (win.activeSelf);
		Assert.Equal ("", cw.description.text);
		Assert.Equal ("Buy", cw.halfDes.text);
		Assert.Equal ("5", cw.priceLabel.text);
		Assert.True (cw.coin.enabled && !cw.gem.enabled);
		yes.confirm = false;
		yes.SendMessage ("OnPress", false);
		Assert.False (got);
		// The spinner is counted: two shows need two hides before it turns off.
		Loading.Show ();
		Loading.Show ();
		Loading.Hide ();
		Assert.True (spin.activeSelf);
		Loading.Hide ();
		Assert.False (spin.activeSelf);
	}

	[Fact] // Local save: load restores the player and settings; a tampered save falls back to the backup.
	public void LocalSave ()
	{
		var s = P6Save.instance;
		s.playerName = "Ann";
		s.gunUnlock = 5;
		s.coinUsed = 7;
		s.coin = 300;
		s.gem = 12;
		SettingData.instance.language = "fr";
		SettingData.instance.sfxVolume = 0.25f;
		SettingData.instance.cloudSave = 1;
		// This save also writes the settings, so resetting them before the load shows that the
		// load brings them back.
		P6Save.save ();
		P6Save.Reset ();
		SettingData.instance.language = "en";
		SettingData.instance.sfxVolume = 1;
		SettingData.instance.cloudSave = 0;
		P6Save.load ();
		s = P6Save.instance;
		Assert.Equal ("Ann", s.playerName);
		Assert.Equal (5, (int)s.gunUnlock);
		Assert.Equal (7, (int)s.coinUsed);
		Assert.Equal ("fr", SettingData.instance.language);
		Assert.Equal (0.25f, SettingData.instance.sfxVolume);
		Assert.Equal (1, SettingData.instance.cloudSave);
		string data = GameSecurity.StringCipher.Decrypt (PlayerPrefs.GetString ("data"));
		// The stored data is decrypted, altered and encrypted again; the load rejects it, keeps
		// "Ann" and copies the backup over it.
		PlayerPrefs.SetString ("data", GameSecurity.StringCipher.Encrypt (data.Replace ("Ann", "Eve")));
		P6Save.Reset ();
		P6Save.load ();
		Assert.Equal ("Ann", P6Save.instance.playerName);
		Assert.Equal (PlayerPrefs.GetString ("backup"), PlayerPrefs.GetString ("data"));
	}

	[Fact] // Cloud save: save uploads; CloudLoad applies it only when on and signed in.
	public void CloudSave ()
	{
		P6Save.instance.playerName = "Ann";
		SettingData.instance.cloudSave = 1;
		SettingData.instance.sfxVolume = 0.5f;
		P6Save.save ();
		Assert.Contains ("Ann", GameServer.savedGame);
		P6Save.Reset ();
		SettingData.instance.sfxVolume = 1;
		// No access token is set yet, so this load changes nothing.
		P6Save.CloudLoad ();
		GameServer.AccessToken = "t";
		SettingData.instance.cloudSave = 0;
		// With a token but cloud saving off, the load still leaves the fresh save's empty name.
		P6Save.CloudLoad ();
		Assert.Equal ("", P6Save.instance.playerName);
		SettingData.instance.cloudSave = 1;
		P6Save.CloudLoad ();
		Assert.Equal ("Ann", P6Save.instance.playerName);
		// Loading from the cloud also applies the saved volume to the audio mixer.
		Assert.Equal (0.5f, DarkTonic.MasterAudio.MasterAudio.MasterVolumeLevel);
		Assert.Equal (1, SettingData.instance.cloudSave);
	}

	[Fact] // Currency and xp: earn, pay, canAfford, change notices; earnXp through the server; a new start takes the server's totals.
	public void CurrencyAndXp ()
	{
		var s = P6Save.instance;
		int n = 0;
		// Counts change notices: one earn and two pays make 3.
		s.OnCurrencyChange += () => n++;
		P6Save.earnCurrency (InGameCurrency.coin, 100);
		P6Save.pay (new ItemCost (InGameCurrency.coin, 30));
		P6Save.pay (new ItemCost (InGameCurrency.gem, 4));
		Assert.Equal (70, s.realCoin);
		// Gems go from 10 to 6 after paying 4, so 7 gems are out of reach.
		Assert.Equal (6, s.realGem);
		Assert.True (P6Save.canAfford (new ItemCost (InGameCurrency.coin, 70)));
		Assert.False (P6Save.canAfford (new ItemCost (InGameCurrency.coin, 71)));
		Assert.False (P6Save.canAfford (new ItemCost (InGameCurrency.gem, 7)));
		Assert.Equal (3, n);
		GameServer.playerStats ["playerLvl"].AsInt = 4;
		GameServer.playerStats ["xp"].AsInt = 10;
		// Xp goes through the server stats: 10 plus 25 gives 35 at the same level 4.
		P6Save.earnXp (25);
		Assert.Equal (4, (int)s.level);
		Assert.Equal (35, (int)s.xp);
		Assert.True (PlayerPrefs.HasKey ("data"));
		GameServer.playerStats ["coin"].AsInt = 300;
		P6Save.Reset ();
		// A new P6Init after Reset takes the server's totals on its first frame; 270 is the
		// server's 300 coins less the 30 paid above.
		Make ("init", null, typeof (P6Init));
		Engine.Frame ();
		s = P6Save.instance;
		Assert.Equal (270, s.realCoin);
		Assert.Equal (6, s.realGem);
		Assert.Equal (4, (int)s.level);
		Assert.Equal (35, (int)s.xp);
	}

	[Fact] // GameLog: append, read, clear, encrypted; a foreign value reads as null and is removed.
	public void Log ()
	{
		GameLog.AddLog ("k", "a");
		GameLog.AddLog ("k", "b");
		Assert.Equal ("a|b", GameLog.GetLog ("k"));
		// The stored value is encrypted, so the plain joined text never appears in PlayerPrefs.
		Assert.DoesNotContain ("a|b", PlayerPrefs.GetString ("k"));
		GameLog.ClearLog ("k");
		Assert.Null (GameLog.GetLog ("k"));
		PlayerPrefs.SetString ("k", "a|b");
		// A plain value that was never encrypted reads as null and its key is deleted.
		Assert.Null (GameLog.GetLog ("k"));
		Assert.False (PlayerPrefs.HasKey ("k"));
	}

	[Fact] // ClientReward credits currency and ignores other types.
	public void Reward ()
	{
		new ClientReward (RewardType.Currency, (int)InGameCurrency.gem, 5).collect ();
		// Only the currency type credits, so gems go from 10 to 15, not 20.
		new ClientReward ((RewardType)1, (int)InGameCurrency.gem, 5).collect ();
		Assert.Equal (15, P6Save.instance.realGem);
	}
}
