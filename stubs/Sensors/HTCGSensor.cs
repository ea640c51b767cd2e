// Stand-in for HTC's G-sensor library (the phone's tilt sensor, a device that can't run here).
// The reading is the mouse pointer's offset from the centre of the primary screen: one g at the
// screen's edge on that axis, right and down positive, and no Z.
using System.Drawing;
using System.Windows.Forms;

namespace Sensors
{
	public class GVector
	{
		public double X;
		public double Y;
		public double Z;

		public GVector(double x, double y, double z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public GVector Scale(double factor)
		{
			return new GVector(X * factor, Y * factor, Z * factor);
		}
	}

	public class HTCGSensor
	{
		private const double OneG = 9.8;

		public GVector GetGVector()
		{
			Rectangle screen = Screen.PrimaryScreen.Bounds;
			Point pointer = Cursor.Position;
			double halfWidth = screen.Width / 2.0;
			double halfHeight = screen.Height / 2.0;
			return new GVector((pointer.X - screen.X - halfWidth) / halfWidth * OneG,
				(pointer.Y - screen.Y - halfHeight) / halfHeight * OneG, 0);
		}
	}
}
