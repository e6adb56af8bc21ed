/// <summary>
/// The game's two currencies, coin and gem.
/// </summary>
public enum InGameCurrency
{
	coin,
	gem
}
