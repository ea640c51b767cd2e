/*
 * A sprite built entirely by Sprite, plus 23 ring slots.
 */
namespace G_Flow
{
	public class Player : Sprite
	{
		public PlayerAddon[] PlayersAddons = new PlayerAddon[23];

		public Player(int x, int y, int sizeX, int sizeY, int health, int maxHealth)
			: base(x, y, sizeX, sizeY, health, maxHealth)
		{
		}
	}
}
