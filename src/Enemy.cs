namespace G_Flow
{
	public class Enemy : Sprite
	{
		public PlayerAddon[] EnemyAddons = new PlayerAddon[2];
		/// <summary>
		/// True while the enemy is alive; ramming it sets this to false.
		/// </summary>
		public bool IsAlive;
		public float OffsetX;
		public float OffsetY;
		public float TargetOffsetX;
		public float TargetOffsetY;
		public int TimeToNewDirection;
		public float Speed = 5;
		/// <summary>
		/// How far an offset moves toward its target each frame.
		/// </summary>
		public float SteerSpeed = 0.1f;

		public Enemy(int x, int y, int sizeX, int sizeY, int health, int maxHealth, bool isAlive)
			: base(x, y, sizeX, sizeY, health, maxHealth)
		{
			IsAlive = isAlive;
		}
	}
}
