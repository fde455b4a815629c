/*
 * A player-controlled ball moved by a sensor vector: ApplyDevicePhysics integrates its motion,
 * ApplyScreenBounds clamps it to the client area, hit tests it against a bubble and Draw paints
 * it. Madness mode inverts how velocity moves the ball.
 */
using System;
using System.Drawing;
using GSensorSDK;
using System.Drawing.Imaging;

namespace Gapple
{
	class Pointer
	{
		public Pointer(Vector2D position, Vector2D velocity, int radius)
		{
			this.Radius = radius;
			this.Velocity = velocity;
			this.Position = position;
		}

		/// <summary>
		/// The top-left pixel's color is made transparent when drawing; the other constructor sets
		/// no image, so Draw needs this one.
		/// </summary>
		public Pointer(double posX, double posY, double vX, double vY, int radius, Bitmap image)
		{
			this.Radius = radius;
			this.Velocity = new Vector2D(vX, vY);
			this.Position = new Vector2D(posX, posY);
			this.Image = image;
			imgattr = new ImageAttributes();
			imgattr.SetColorKey(image.GetPixel(0, 0), image.GetPixel(0, 0));
		}

		/// <summary>
		/// Keeps the center at least Radius from every edge and stops motion along a clamped axis;
		/// with width 240 and Radius 10, X stays within 10 to 230.
		/// </summary>
		public void ApplyScreenBounds(Size ClientSize)
		{
			int width = ClientSize.Width - Radius;
			int height = ClientSize.Height - Radius;

			if (Position.X < Radius)
			{
				Velocity.X = 0;
				Position.X = Radius;
			}
			else if (Position.X > width)
			{
				Velocity.X = 0;
				Position.X = width;
			}
			if (Position.Y < Radius)
			{
				Velocity.Y = 0;
				Position.Y = Radius;
			}			
			else if (Position.Y > height)
			{
				Velocity.Y = 0;
				Position.Y = height;
			}
		}

		/// <summary>
		/// Position moves with the old velocity before the scaled sensor vector changes velocity;
		/// time is in seconds, so velocity 50 over 20 ms moves 1 pixel.
		/// </summary>
		public void ApplyDevicePhysics(GSensorSDK.GVector gVector, int millisecondsElapsed, double myArbitraryFeelGoodConstant)
		{
			gVector = gVector.Scale(1 / myArbitraryFeelGoodConstant);
			Position.X += Madness * Velocity.X * millisecondsElapsed / 1000;
			Position.Y += Madness * Velocity.Y * millisecondsElapsed / 1000;

			Velocity.X += gVector.X * millisecondsElapsed / 1000;
			Velocity.Y += gVector.Y * millisecondsElapsed / 1000; 
		}

		public void Draw(Graphics canvas)
		{
			Rectangle ImageRectangle = new Rectangle((int)System.Math.Round(Position.X - Radius), (int)System.Math.Round(Position.Y - Radius), this.Image.Width, this.Image.Height);
			canvas.DrawImage(this.Image, ImageRectangle, 0, 0, this.Image.Width, this.Image.Height, GraphicsUnit.Pixel, imgattr);
		}

		public bool hit(Bubble bubble)
		{
			// A box test on the summed radii shrunk by 10: with two radius-20 balls and the bubble
			// at X 100, the pointer needs X strictly between 70 and 130.
			if ( Position.X > (int) System.Math.Round(bubble.Position.X - bubble.Radius - Radius + 10) 
				&& Position.X < (int) System.Math.Round(bubble.Position.X + bubble.Radius + Radius - 10) 
				&& Position.Y > (int)System.Math.Round(bubble.Position.Y - bubble.Radius - Radius + 10) 
				&& Position.Y < (int)System.Math.Round(bubble.Position.Y + bubble.Radius + Radius - 10))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public void MadnessMode(Boolean ON)
		{
			if (ON)
			{
				Madness = -1;
			}
			else
				Madness = 1;
		}

		public bool MadnessMode()
		{
			if (Madness < 0)
				return true;
			else
				return false;
		}

		public int Radius;
		public Vector2D Position;
		public Vector2D Velocity;
		public Bitmap Image;
		public System.Drawing.Imaging.ImageAttributes imgattr;
		private int Madness = 1;
	}
}
