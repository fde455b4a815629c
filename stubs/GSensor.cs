// Stand-in for GSensorSDK, the phone's G-sensor: the tilt is read from the mouse pointer. Its
// offset from the centre of the primary screen is the tilt, half the screen's width or height
// being a full tilt of 9.8 m/s² along that axis (y down, as on screen).
using System.Drawing;
using System.Windows.Forms;

namespace GSensorSDK
{
	public class HTCGSensor
	{
		private const double FullTilt = 9.8;

		public GVector GetGVector()
		{
			Rectangle screen = Screen.PrimaryScreen.Bounds;
			Point mouse = Control.MousePosition;
			double halfWidth = screen.Width / 2.0;
			double halfHeight = screen.Height / 2.0;
			return new GVector(
				(mouse.X - screen.X - halfWidth) / halfWidth * FullTilt,
				(mouse.Y - screen.Y - halfHeight) / halfHeight * FullTilt);
		}
	}

	/// <summary>
	/// Acceleration in m/s².
	/// </summary>
	public class GVector
	{
		public GVector(double x, double y)
		{
			X = x;
			Y = y;
		}

		public GVector Scale(double factor)
		{
			return new GVector(X * factor, Y * factor);
		}

		public double X;
		public double Y;
	}
}
