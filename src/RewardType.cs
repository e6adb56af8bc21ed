/// <summary>
/// The kinds of reward, of which Currency is the only one declared.
/// </summary>
public enum RewardType
{
	Currency
}
