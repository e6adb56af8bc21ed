// Stand-in for the game's server SDK: how a stat query changes its stat.
namespace ZallaDexLogin
{
	public enum StatsAction
	{
		set,
		earn
	}
}
