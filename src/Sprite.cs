namespace G_Flow
{
	/// <summary>
	/// What the player and the enemies share: a position, a velocity and a size.
	/// </summary>
	public class Sprite
	{
		public Vector2D Pos;
		public Vector2D Velocity = new Vector2D(0, 0);
		public int SizeX;
		public int SizeY;
		public int SizeXDiv2;
		public int SizeYDiv2;
		// The game reads neither.
		public int Health;
		public int MaxHealth;

		public Sprite(int x, int y, int sizeX, int sizeY, int health, int maxHealth)
		{
			Pos = new Vector2D(x, y);
			SizeX = sizeX;
			SizeY = sizeY;
			SizeXDiv2 = sizeX / 2;
			SizeYDiv2 = sizeY / 2;
			Health = health;
			MaxHealth = maxHealth;
		}

		public override string ToString()
		{
			return "Pos " + Pos.X.ToString("0") + "," + Pos.Y.ToString("0") +
				" Vel " + Velocity.X.ToString("0") + "," + Velocity.Y.ToString("0");
		}
	}
}
