// Stand-in for the game's server SDK: a building of the player's farm, known by its type code.
namespace ZallaDexLogin
{
	public class Building
	{
		public string type;

		public Building (string type)
		{
			this.type = type;
		}
	}
}
