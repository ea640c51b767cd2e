namespace G_Flow
{
	/// <summary>
	/// A ring of a chain. AddonType 2 is a spare slot, 1 an active ring, 0 a freed ring.
	/// </summary>
	public class PlayerAddon
	{
		public Vector2D Pos;
		public int Size;
		public int CurrentSize;
		public int SizeSmall;
		public int SizeLarge;
		public bool UpOrDown;
		public float Health;
		public int AddonType;
		public float OffsetX;
		public float OffsetY;
		public float TargetOffsetX;
		public float TargetOffsetY;
		public int TimeToNewDirection;
		public float Speed = 5;

		public PlayerAddon(float x, float y, int size, int currentSize, bool upOrDown, float health, int addonType)
		{
			Pos = new Vector2D(x, y);
			Size = size;
			CurrentSize = currentSize;
			// The ring pulses between half and one and a half times its size.
			SizeSmall = size / 2;
			SizeLarge = size + size / 2;
			UpOrDown = upOrDown;
			Health = health;
			AddonType = addonType;
		}
	}
}
