// Stand-in for the game's server SDK: one change to a player stat.
namespace ZallaDexLogin
{
	public class StatsQuery
	{
		public StatsAction action;
		public string stat;
		public int value;

		public StatsQuery (StatsAction action, string stat, int value)
		{
			this.action = action;
			this.stat = stat;
			this.value = value;
		}
	}
}
