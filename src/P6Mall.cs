/*
 * Runs the shop screen: while enabled it hides the game menu and mirrors the gem and coin totals
 * through the save's currency-change event. Buying a gun goes through four steps. selectGun shows
 * the cost and whether the gun can be bought, and buyGun opens the confirmation window.
 * OnConfirmWindowClose sets the unlock bit and sends it to the game server behind the loading
 * indicator, and OnGunUnlockCompleted pays and saves only when no error comes back.
 */
using UnityEngine;

public class P6Mall : MonoBehaviour {
	public P6Tab[] shopTabs;
	public UILabel gemNums;
	public UILabel coinNums;
	public UILabel costLabel;
	public UILabel gemCost;
	public GameObject buyGunBtn;
	public UILabel cantBuyMessage;
	public GameObject buyGemBtn;
	
	P6Tab currentTab;
	
	ItemCost gunCost;
	
	int tempID;
	int boughtID;
	ItemCost tempCost;
	
	string sku;
	
	void Awake(){
		OfferwallButton.SetGemCallback(OnOfferwallReward);
	}
	
	void OnEnable(){
		P6Init.instance.gameMenu.SetActive(false);
		updateMoney();
		P6Save.instance.OnCurrencyChange += updateMoney;
		
		// The first enable selects the first tab. Later enables keep the last tab and only clear
		// its selection through Refresh.
		if(currentTab != null){
			Refresh();
		}else{
			if(shopTabs.Length > 0){
				shopTabs[0].select(true);
				currentTab = shopTabs[0];	
				
				cantBuyMessage.text = string.Empty;
				Refresh();
			}
		}
	}
	
	void OnDisable(){
		P6Save.instance.OnCurrencyChange -= updateMoney;
		P6Init.instance.gameMenu.SetActive(true);
	}
	
	public void selectGun(int itemID, ItemCost cost){
		costLabel.text = cost.currency == InGameCurrency.coin ? "Coin Cost:" : "Gem Cost:";
		gemCost.text = cost.amount.ToString();
		
		tempID = itemID;
		tempCost = cost;
		// gunUnlock holds one bit per item ID: for itemID 3 the test checks 1 << 3 = 8.
		if((P6Save.instance.gunUnlock & (1 << itemID)) > 0){
			buyGunBtn.SetActive(false);
			cantBuyMessage.text = "Unlocked";
		}else if(P6Save.canAfford(cost)){
			cantBuyMessage.text = string.Empty;
			buyGunBtn.SetActive(true);
		}else{
			cantBuyMessage.text = cost.currency == InGameCurrency.coin ? "Not enough coin" : "Not enough gem";
			buyGunBtn.SetActive(false);
		}
	}
	
	public void buyGun(){
		// Copies the selection so a later selectGun while the confirmation is open cannot change
		// what is bought or paid.
		boughtID = tempID;
		gunCost = tempCost;
		string currType = gunCost.currency == InGameCurrency.coin ? " coins " : " gems ";
		ConfirmationWindow.Create("Spend"+currType+"to buy this weapon", gunCost, OnConfirmWindowClose);
	}
	
	public void setGemInfo(string sku, string price){
		this.sku = sku;
		buyGemBtn.SetActive(true);
	}
	
	public void buyGem(){
		ZalladexIAP.IapController.instance.buy(sku);
		Refresh();
	}
	
	void OnConfirmWindowClose(bool result){
		if(result){
			Loading.Show();
			P6Save save = P6Save.instance;
			// The bit is set locally before the server call, while the cost is paid only in
			// OnGunUnlockCompleted.
			save.gunUnlock = save.gunUnlock | (1 << boughtID);
			ZallaDexLogin.GameServer.statsQuery(new ZallaDexLogin.StatsQuery(ZallaDexLogin.StatsAction.set, "gunUnlock", P6Save.instance.gunUnlock),OnGunUnlockCompleted);
		}
	}
	
	public void changeTab(){
		P6Tab newTab = UIButton.current.gameObject.GetComponent<P6Tab>();
		if(currentTab != null){
			currentTab.select(false);
		}
		currentTab = newTab;
		if(currentTab != null){
			currentTab.select(true);
		}
	}
	
	void updateMoney(){
		gemNums.text = P6Save.instance.realGem.ToString();
		coinNums.text = P6Save.instance.realCoin.ToString(); 
	}
	
	void OnOfferwallReward(int gem){
		TextEffect.Notice("earn " + gem.ToString() + " gem");
		P6Save.earnCurrency(InGameCurrency.gem, gem);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnGunUnlockCompleted(string error, string message){
		Loading.Hide();
		if(error == null){
			P6Save.pay(gunCost);
			Refresh();
			P6Save.save();
		}
	}
	
	void Refresh(){
		// Clears the active tab's selection. On the first tab that means the selected gun, the buy
		// button and the cost labels; on any other tab it means the selected gem pack and its buy
		// button.
		if(currentTab == shopTabs[0]){
			P6ShopItem.selectedItem = null;
			buyGunBtn.SetActive(false);
			cantBuyMessage.text = string.Empty;
			
			costLabel.text = string.Empty;
			gemCost.text = string.Empty;
		}else{
			BuyGemBut.selectedGem = null;
			buyGemBtn.SetActive(false);
		}
	}
	
	public static void OnTransactionCompleted(string error, string message){
		// Uses the third dot-separated part of the message when there are at least three parts,
		// else the whole message. For example, "a.b.60" gives "60" and a 600-gem grant, and
		// unmatched values grant nothing.
		if(error != null || message == null){
			return;
		}
		string[] l = message.Split('.');
		if(l.Length > 2){
			message = l[2];	
		}
		if(message == "10"){
			P6Save.earnCurrency(InGameCurrency.gem, 100);
		}else if(message == "60"){
			P6Save.earnCurrency(InGameCurrency.gem, 600);
		}else if(message == "120"){
			P6Save.earnCurrency(InGameCurrency.gem, 1200);
		}else if(message == "300"){
			P6Save.earnCurrency(InGameCurrency.gem, 3300);
		}else if(message == "600"){
			P6Save.earnCurrency(InGameCurrency.gem, 7200);
		}else if(message == "850"){
			P6Save.earnCurrency(InGameCurrency.gem, 12750);
		}
	}
}
