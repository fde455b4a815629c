/*
 * A mutable pair of double coordinates whose fields can be changed in place.
 */
using System;

namespace Gapple
{
	public class Vector2D
	{
		public Vector2D(double x, double y)
		{
			this.X = x;
			this.Y = y;
		}

		public double X;
		public double Y;
	}
}
