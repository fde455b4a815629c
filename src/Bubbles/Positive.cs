/*
 * A bubble drawn from a color-keyed bitmap, with its whole remaining seconds printed on it;
 * applying it adds those seconds to the game score.
 */
using System;
using System.Drawing;
using System.Resources;

namespace Gapple.Bubbles
{
	class Positive : Bubble
	{
		public Positive(Size areaSize):  base(areaSize)
		{
		}

		protected override void SetGraphics()
		{
			// Picks among the first three bitmaps; the one at index 2 is keyed on red, the others
			// on blue.
			int colorNum = generator.Next(0, 3);
			
			image = bitmaps[colorNum];

			transparentColor = new System.Drawing.Imaging.ImageAttributes();
			if (colorNum == 2)
				transparentColor.SetColorKey(Color.Red, Color.Red);
			else
				transparentColor.SetColorKey(Color.Blue, Color.Blue);
		}

		public override void Draw(Graphics canvas)
		{
			int timeLeft = GetRestOfTime();
			string leftStr = "";

			// With less than one whole second left, the label stays empty.
			if (timeLeft > 0)
			{
				leftStr+="+" + timeLeft.ToString();
			}
			// The image keeps its own size, with its top-left corner placed Radius up and left of
			// the center.
			Rectangle ImageRectangle = new Rectangle((int)System.Math.Round(Position.X - Radius), (int)System.Math.Round(Position.Y - Radius), this.image.Width, this.image.Height);
			canvas.DrawImage(this.image, ImageRectangle, 0, 0, this.image.Width, this.image.Height, GraphicsUnit.Pixel, transparentColor);
			canvas.DrawString(leftStr, Bubble.myFont, Bubble.myTextBrush, (float)(Position.X - Radius), (float)(Position.Y - Radius));
		}

		public override void Apply(Game game)
		{
			// For example, 4 seconds left adds 4 points.
			game.Score += GetRestOfTime();
		}

		public System.Drawing.Imaging.ImageAttributes transparentColor;
		public Bitmap image;
		private static Bitmap[] bitmaps = {  new ResourceManager(typeof(Game)).GetObject("greenBall") as Bitmap,  new ResourceManager(typeof(Game)).GetObject("purpleBall") as Bitmap, new ResourceManager(typeof(Game)).GetObject("blueBall") as Bitmap, new ResourceManager(typeof(Game)).GetObject("orangeBall") as Bitmap   }; 
	}
}
