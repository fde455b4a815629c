/*
 * Base for timed on-screen items. The constructor picks a random lifetime, a fixed radius, zero
 * velocity, colors through the overridable SetGraphics and a random position, and subclasses
 * supply drawing and the effect on the game. Callers feed elapsed milliseconds to Time and drop
 * the bubble once it returns false.
 */
using System;
using System.Drawing;
using System.Windows.Forms; 

namespace Gapple
{
	abstract class Bubble
	{
		public abstract void Draw(Graphics canvas);
		public abstract void Apply(Game game);

		public Bubble(Size areaSize)
		{
			// Next excludes its upper bound, so the lifetime is 3000 to 9000 ms in whole seconds.
			ttl = generator.Next(3, 10) * 1000; 

			Velocity = new Vector2D(0 ,0);

			Radius = 20;
 			SetGraphics();
			// Keeps the center Radius pixels inside the area. An area narrower than 40 in either
			// dimension makes Next throw.
			Position = new Vector2D(generator.Next(Radius, areaSize.Width - Radius), generator.Next(Radius, areaSize.Height - Radius));
		}

		protected virtual void SetGraphics()
		{
			// Only indices 0 to 2 of the palette can be picked.
			int colorNum = generator.Next(0, 3);							
			color = colorPalete[colorNum];
			brush = new SolidBrush(colorPalete[colorNum]);
		}

		protected static Random generator = new Random();
		protected static System.Drawing.Color[] colorPalete = new Color[] {Color.Green, Color.YellowGreen, Color.Purple, Color.Orange, Color.LightBlue, Color.Blue}; 

		public bool Time(int interval)
		{
			time += interval;
			if (time < ttl)
				return true;
			else
				return false;
		}

		public int GetRestOfTime()
		{
			// Integer division truncates, so 2500 ms left gives 2.
			return ( ttl - time ) / 1000;
		}

		protected int ttl;
		protected int time;
		protected SolidBrush brush; 
		protected Color color;
		protected static SolidBrush myTextBrush = new SolidBrush(Color.White); 
		protected static Font myFont = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold); 


		public int Radius;
		public Vector2D Position;
		public Vector2D Velocity;
	}
}
