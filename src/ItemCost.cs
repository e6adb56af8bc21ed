/*
 * Price pair: which in-game currency and how much of it.
 */
using UnityEngine;

public struct ItemCost
{
	public InGameCurrency currency;
	public int amount;

	public ItemCost (InGameCurrency c, int a)
	{
		currency = c;
		amount = a;
	}
}
