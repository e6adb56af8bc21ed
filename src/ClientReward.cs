/*
 * Value type describing a reward; collect credits it to the save data only for currency rewards,
 * casting rewardEnum to InGameCurrency.
 */
using UnityEngine;
using SaveData = P6Save;

public struct ClientReward
{
	public RewardType type;
	public int rewardEnum;
	public string rewardString;
	public int amount;

	public ClientReward (RewardType t, int e, int a)
	{
		type = t;
		rewardEnum = e;
		amount = a;
		rewardString = string.Empty;
	}

	public void collect ()
	{
		// Other reward types do nothing here.
		if (type == RewardType.Currency)
			SaveData.earnCurrency ((InGameCurrency)rewardEnum, amount);
	}
}
