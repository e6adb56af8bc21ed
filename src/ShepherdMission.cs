/*
 * Runs a single active shepherd mission kept in SaveData.instance.currentMission, with its counter
 * missionProgress. Game events call AddCoinEarned, AddGrow, AddEvolve, AddProductSold or AddBreed.
 * Each one ignores events outside the current mission's group and adds to the counter. When the
 * counter reaches the target, it adds a completion dialog and a reward dialog, draws the next
 * mission with Generate and resets the counter to zero. The reward dialog calls back into
 * Rewarded, which pays through GetReward using missionCompleted. ProgressTotal gives the current
 * target as display text.
 */
using UnityEngine;
using SaveData = P6Save;
using TextLocalization;
using ZallaDexLogin;

public class ShepherdMission {
	
	/// <summary>
	/// Holds the mission whose reward Rewarded pays. Generate sets it from currentMission before
	/// that is replaced, because the reward dialog's callback runs later, when the new mission is
	/// already current.
	/// </summary>
	static ShepherdMissionEnum missionCompleted;
	
	/// <summary>
	/// Draws integers 1 to 17 until one is allowed; Random.Range with int arguments excludes the
	/// upper bound. Each breed mission needs a BD10 building, and four selling missions each need
	/// their own building type. The accepted mission is announced by two dialogs, one with its
	/// group text key and one with its enum name as a text key, and is then returned for the caller
	/// to store. The draw can return the mission that just finished.
	/// </summary>
	public static ShepherdMissionEnum Generate() {
		
		missionCompleted = SaveData.instance.currentMission;
		
		// The loop exits only through the return below.
		while(true) {
			
			ShepherdMissionEnum m = (ShepherdMissionEnum)Random.Range(1, 18);
			
			// The >= test relies on breed missions sitting at or after breed1 in the enum, so this
			// one check covers breed1, breed3 and breed5.
			if(m >= ShepherdMissionEnum.breed1 && !HasBuilding("BD10")) { // breed missions
				continue;
			}
			if(m == ShepherdMissionEnum.sellCheese5 && !HasBuilding("BD09")) {
				continue;
			}
			if(m == ShepherdMissionEnum.sellYarn5 && !HasBuilding("BD08")) {
				continue;
			}
			if(m == ShepherdMissionEnum.sellMilk10 && !HasBuilding("BD07")) {
				continue;
			}
			if(m == ShepherdMissionEnum.sellWool10 && !HasBuilding("BD06")) {
				continue;
			}
			
			string missionType;
			
			// The chain relies on the enum order coin, grow/evolve, product, breed. Each branch
			// sees only values above the previous bound, so sellCheese5 fails the first two tests
			// and gets productMission.
			if(m <= ShepherdMissionEnum.coin5k) { // coin
				missionType = "coinMission";
			} else if(m <= ShepherdMissionEnum.evolve15) { // grow or evolve
				missionType = "growMission";
			} else if(m <= ShepherdMissionEnum.sellCheese5) { // sell products
				missionType = "productMission";
			} else { // breed missions
				missionType = "breedMission";
			}
			
			// These dialogs are added after any completion and reward dialogs the caller added
			// before calling Generate.
			DialogWindow.Add(TextLocalization.Language.dialog("A059", TextLocalization.Language.text(missionType), null));
			
			DialogWindow.Add(TextLocalization.Language.dialog("A060", TextLocalization.Language.text(m.ToString()), null));
			
			return m;
		}
	}
	
	/// <summary>
	/// Scans GameServer.BuildList in order, comparing type strings exactly. An empty list gives
	/// false, so no building-gated mission is drawn.
	/// </summary>
	static bool HasBuilding(string type) {
		for(int i=0;i<GameServer.BuildList.Length;i++) {
			if(GameServer.BuildList[i].type == type) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Adds the earned amount only while a coin mission is current, and the strict lower bound
	/// excludes none. Example: coin2k at 1,500 plus 600 reaches 2,100 and completes, and the extra
	/// 100 is dropped when the counter resets to 0.
	/// </summary>
	public static void AddCoinEarned(int coin) {
		// check mission state, update mission
		if(SaveData.instance.currentMission > ShepherdMissionEnum.none && SaveData.instance.currentMission <= ShepherdMissionEnum.coin5k) {
			
			SaveData.instance.missionProgress += coin;
			
		
			switch(SaveData.instance.currentMission) {
				
				case ShepherdMissionEnum.coin1k:
					if(SaveData.instance.missionProgress >= 1000) {
						DialogWindow.Add(TextLocalization.Language.dialog("A061", null));
						// The two numbers shown must match the GetReward(xp, coin) pair for the
						// same mission in Rewarded, which is what is actually paid.
						DialogWindow.Add(TextLocalization.Language.dialog("A062", "10", "50", Rewarded));
						// Generate runs before this assignment so it can copy the finishing
						// mission into missionCompleted. The reset comes after, so the new mission
						// starts from 0.
						SaveData.instance.currentMission = Generate();
						SaveData.instance.missionProgress = 0;
					}
				break;
	
				case ShepherdMissionEnum.coin2k:
					if(SaveData.instance.missionProgress >= 2000) {
						DialogWindow.Add(TextLocalization.Language.dialog("A061", null));
						DialogWindow.Add(TextLocalization.Language.dialog("A062", "30", "150", Rewarded));
						SaveData.instance.currentMission = Generate();
						SaveData.instance.missionProgress = 0;
					}
				break;
				
				case ShepherdMissionEnum.coin3k:
					if(SaveData.instance.missionProgress >= 3000) {
						DialogWindow.Add(TextLocalization.Language.dialog("A061", null));
						DialogWindow.Add(TextLocalization.Language.dialog("A062", "50", "250", Rewarded));
						SaveData.instance.currentMission = Generate();
						SaveData.instance.missionProgress = 0;
					}
				break;
				
				case ShepherdMissionEnum.coin4k:
					if(SaveData.instance.missionProgress >= 4000) {
						DialogWindow.Add(TextLocalization.Language.dialog("A061", null));
						DialogWindow.Add(TextLocalization.Language.dialog("A062", "70", "350", Rewarded));
						SaveData.instance.currentMission = Generate();
						SaveData.instance.missionProgress = 0;
					}
				break;
				
				case ShepherdMissionEnum.coin5k:
					if(SaveData.instance.missionProgress >= 5000) {
						DialogWindow.Add(TextLocalization.Language.dialog("A061", null));
						DialogWindow.Add(TextLocalization.Language.dialog("A062", "100", "500", Rewarded));
						SaveData.instance.currentMission = Generate();
						SaveData.instance.missionProgress = 0;
					}
				break;
				
			}	
		}
	}
	
	/// <summary>
	/// Counts one per call, and only for grow5 and grow20; evolve missions are counted by
	/// AddEvolve.
	/// </summary>
	public static void AddGrow() {
		
		if(SaveData.instance.currentMission == ShepherdMissionEnum.grow5 || SaveData.instance.currentMission == ShepherdMissionEnum.grow20) {
			
			SaveData.instance.missionProgress += 1;
			
			
			switch(SaveData.instance.currentMission) {

				case ShepherdMissionEnum.grow5:
					if(SaveData.instance.missionProgress >= 5) {
						DialogWindow.Add(TextLocalization.Language.dialog("A061", null));
						DialogWindow.Add(TextLocalization.Language.dialog("A062", "20", "100", Rewarded));
						SaveData.instance.currentMission = Generate();
						SaveData.instance.missionProgress = 0;
					}
				break;
					
				case ShepherdMissionEnum.grow20:
					if(SaveData.instance.missionProgress >= 20) {
						DialogWindow.Add(TextLocalization.Language.dialog("A061", null));
						DialogWindow.Add(TextLocalization.Language.dialog("A062", "100", "700", Rewarded));
						SaveData.instance.currentMission = Generate();
						SaveData.instance.missionProgress = 0;
					}
				break;
			}	
		}
	}
	
	/// <summary>
	/// Counts one per call, and only for evolve3 and evolve15.
	/// </summary>
	public static void AddEvolve() {
		
		if(SaveData.instance.currentMission == ShepherdMissionEnum.evolve3 || SaveData.instance.currentMission == ShepherdMissionEnum.evolve15) {
			
			SaveData.instance.missionProgress += 1;
			
			
			switch(SaveData.instance.currentMission) {

				case ShepherdMissionEnum.evolve3:
					if(SaveData.instance.missionProgress >= 3) {
						DialogWindow.Add(TextLocalization.Language.dialog("A061", null));
						DialogWindow.Add(TextLocalization.Language.dialog("A062", "60", "300", Rewarded));
						SaveData.instance.currentMission = Generate();
						SaveData.instance.missionProgress = 0;
					}
				
				break;
					
				case ShepherdMissionEnum.evolve15:
					if(SaveData.instance.missionProgress >= 15) {
						DialogWindow.Add(TextLocalization.Language.dialog("A061", null));
						DialogWindow.Add(TextLocalization.Language.dialog("A062", "250", "1200", Rewarded));
						SaveData.instance.currentMission = Generate();
						SaveData.instance.missionProgress = 0;
					}
				break;
			}	
		}
	}
	
	/// <summary>
	/// The four specific selling missions compare the first four characters of item with a product
	/// code, so Substring(0,4) needs item to be at least four characters long. sellAny20 counts any
	/// item.
	/// </summary>
	public static void AddProductSold(string item, int count) {
		
		// has a mission in the product class?
		if(SaveData.instance.currentMission >= ShepherdMissionEnum.sellAny20 && SaveData.instance.currentMission <= ShepherdMissionEnum.sellCheese5) {
			

			switch(SaveData.instance.currentMission) {

				case ShepherdMissionEnum.sellAny20:
					
					// Counts units rather than sales, so selling 5 of one item adds 5.
					SaveData.instance.missionProgress += count;
					
					if(SaveData.instance.missionProgress >= 20) {
						DialogWindow.Add(TextLocalization.Language.dialog("A061", null));
						DialogWindow.Add(TextLocalization.Language.dialog("A062", "20", "250", Rewarded));
						SaveData.instance.currentMission = Generate();
						SaveData.instance.missionProgress = 0;
					}
					
				break;
				
				case ShepherdMissionEnum.sellWool10:
					
					if(item.Substring(0,4) == "W001") {
						SaveData.instance.missionProgress += count;
					}
					
					if(SaveData.instance.missionProgress >= 10) {
						DialogWindow.Add(TextLocalization.Language.dialog("A061", null));
						DialogWindow.Add(TextLocalization.Language.dialog("A062", "30", "300", Rewarded));
						SaveData.instance.currentMission = Generate();
						SaveData.instance.missionProgress = 0;
					}
					
				break;
				
				case ShepherdMissionEnum.sellMilk10:
					
					if(item.Substring(0,4) == "P101") {
						SaveData.instance.missionProgress += count;
					}
					
					if(SaveData.instance.missionProgress >= 10) {
						DialogWindow.Add(TextLocalization.Language.dialog("A061", null));
						DialogWindow.Add(TextLocalization.Language.dialog("A062", "45", "500", Rewarded));
						SaveData.instance.currentMission = Generate();
						SaveData.instance.missionProgress = 0;
					}
					
				break;
				
				case ShepherdMissionEnum.sellYarn5:
					
					if(item.Substring(0,4) == "W002") {
						SaveData.instance.missionProgress += count;
					}
					
					if(SaveData.instance.missionProgress >= 5) {
						DialogWindow.Add(TextLocalization.Language.dialog("A061", null));
						DialogWindow.Add(TextLocalization.Language.dialog("A062", "50", "500", Rewarded));
						SaveData.instance.currentMission = Generate();
						SaveData.instance.missionProgress = 0;
					}
					
				break;
				
				
				case ShepherdMissionEnum.sellCheese5:
					
					if(item.Substring(0,4) == "P102") {
						SaveData.instance.missionProgress += count;
					}
					
					if(SaveData.instance.missionProgress >= 5) {
						DialogWindow.Add(TextLocalization.Language.dialog("A061", null));
						DialogWindow.Add(TextLocalization.Language.dialog("A062", "80", "800", Rewarded));
						SaveData.instance.currentMission = Generate();
						SaveData.instance.missionProgress = 0;
					}
					
				break;
			}	
		}
	
	}
	
	/// <summary>
	/// Any mission at or after breed1 counts one per call, so breed1 completes on the first call.
	/// </summary>
	public static void AddBreed() {
		
		if(SaveData.instance.currentMission >= ShepherdMissionEnum.breed1) {
			
			SaveData.instance.missionProgress += 1;
			

			switch(SaveData.instance.currentMission) {
				
				case ShepherdMissionEnum.breed1:
					if(SaveData.instance.missionProgress >= 1) {
						DialogWindow.Add(TextLocalization.Language.dialog("A061", null));
						DialogWindow.Add(TextLocalization.Language.dialog("A062", "15", "300", Rewarded));
						SaveData.instance.currentMission = Generate();
						SaveData.instance.missionProgress = 0;
					}
				break;
				
				case ShepherdMissionEnum.breed3:
					if(SaveData.instance.missionProgress >= 3) {
						DialogWindow.Add(TextLocalization.Language.dialog("A061", null));
						DialogWindow.Add(TextLocalization.Language.dialog("A062", "60", "1200", Rewarded));
						SaveData.instance.currentMission = Generate();
						SaveData.instance.missionProgress = 0;
					}
				break;
				
				case ShepherdMissionEnum.breed5:
					if(SaveData.instance.missionProgress >= 5) {
						DialogWindow.Add(TextLocalization.Language.dialog("A061", null));
						DialogWindow.Add(TextLocalization.Language.dialog("A062", "120", "1800", Rewarded));
						SaveData.instance.currentMission = Generate();
						SaveData.instance.missionProgress = 0;
					}
				break;
			}
			
			
		}
	}
	
	
	/// <summary>
	/// Pays by missionCompleted, because currentMission already holds the next mission when the
	/// dialog calls back. None, or any value not listed here, pays nothing.
	/// </summary>
	static void Rewarded(bool result) {
		switch(missionCompleted) {
				
				case ShepherdMissionEnum.coin1k:
					GetReward(10, 50);
				break;

				case ShepherdMissionEnum.coin2k:
					GetReward(30, 150);
				break;
				
				case ShepherdMissionEnum.coin3k:
					GetReward(50, 250);
				break;
				
				case ShepherdMissionEnum.coin4k:
					GetReward(70, 350);
				break;
				
				case ShepherdMissionEnum.coin5k:
					GetReward(100, 500);
				break;
				
				// Grow/Evolve
				
				case ShepherdMissionEnum.grow5:
					GetReward(20, 100);
				break;
					
				case ShepherdMissionEnum.grow20:
					GetReward(100, 700);
				break;
					
				case ShepherdMissionEnum.evolve3:
					GetReward(60, 300);
				break;
					
				case ShepherdMissionEnum.evolve15:
					GetReward(250, 1200);
				break;


				// product sell
				
				case ShepherdMissionEnum.sellAny20:
					GetReward(20, 250);
				break;
				
				case ShepherdMissionEnum.sellWool10:
					GetReward(30, 300);
				break;
				
				case ShepherdMissionEnum.sellMilk10:
					GetReward(45, 500);
				break;
				
				case ShepherdMissionEnum.sellYarn5:
					GetReward(50, 500);
				break;
				
				case ShepherdMissionEnum.sellCheese5:
					GetReward(80, 800);
				break;
				
				// breed
				
				case ShepherdMissionEnum.breed1:
					GetReward(15, 300);
				break;
				
				case ShepherdMissionEnum.breed3:
					GetReward(60, 1200);
				break;
				
				case ShepherdMissionEnum.breed5:
					GetReward(120, 1800);
				break;
			}
	}
	
	/// <summary>
	/// Credits coin to the save and reports the same amount to the game server as a coin earn stat,
	/// with onUpdate as the reply handler. It then adds xp.
	/// </summary>
	static void GetReward(int xp, int coin) {
		
		SaveData.earnCurrency(InGameCurrency.coin, coin );
		
		GameServer.statsQuery( new ZallaDexLogin.StatsQuery(StatsAction.earn, "coin", coin) , onUpdate);
		
		SaveData.earnXp(xp);
	}

	/// <summary>
	/// Receives the server reply and does nothing with error or message.
	/// </summary>
	static void onUpdate(string error, string message) {
	
	}
	
	/// <summary>
	/// Returns the current mission's target as preformatted text; none or an unlisted value gives
	/// "0". These literals must stay equal to the thresholds in the Add methods.
	/// </summary>
	public static string ProgressTotal {
		get {
			switch(SaveData.instance.currentMission) {
				
				case ShepherdMissionEnum.coin1k:
				return "1,000";
				
				case ShepherdMissionEnum.coin2k:
				return "2,000";
				
				case ShepherdMissionEnum.coin3k:
				return "3,000";
				
				case ShepherdMissionEnum.coin4k:
				return "4,000";
				
				case ShepherdMissionEnum.coin5k:
				return "5,000";
				
				// Grow/Evolve
				
				case ShepherdMissionEnum.grow5:
				return "5";
				
				case ShepherdMissionEnum.grow20:
				return "20";
				
				case ShepherdMissionEnum.evolve3:
				return "3";
				
				case ShepherdMissionEnum.evolve15:
				return "15";


				// product sell
				
				case ShepherdMissionEnum.sellAny20:
				return "20";
				
				case ShepherdMissionEnum.sellWool10:
				return "10";
				
				case ShepherdMissionEnum.sellMilk10:
				return "10";
				
				case ShepherdMissionEnum.sellYarn5:
				return "5";
				
				case ShepherdMissionEnum.sellCheese5:
				return "5";
				
				// breed
				
				case ShepherdMissionEnum.breed1:
				return "1";
				
				case ShepherdMissionEnum.breed3:
				return "3";
				
				case ShepherdMissionEnum.breed5:
				return "5";
			}
			return "0";
		}
	}
	
}
