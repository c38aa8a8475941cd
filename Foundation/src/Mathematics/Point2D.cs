/*
 * A mutable point with double coordinates that converts to and from System.Drawing integer points,
 * moves by a vector, and finds the bounding box of a list of points.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Foundation.Mathematics
{
	public class Point2D
	{
		private double x;
		private double y;

		public Point2D() : this(0, 0) { }

		public Point2D(double x, double y)
		{
			this.x = x;
			this.y = y;
		}

		public Point2D(Point point)
		{
			this.x = point.X;
			this.y = point.Y;
		}

		public double X
		{
			get { return x; }
			set { x = value; }
		}

		public double Y
		{
			get { return y; }
			set { y = value; }
		}

		/// <summary>
		/// Each coordinate is rounded with Math.Round, whose default rounds halves to even (2.5
		/// gives 2); a value outside the int range, or NaN, makes the checked cast throw, and the
		/// catch clamps it by sign, so x = 3e10 gives int.MaxValue.
		/// </summary>
		public Point IntPoint
		{
			get
			{
				int intX, intY;

				try
				{
					intX = checked((int)Math.Round(x));
				}
				catch
				{
					if (x < 0)
						intX = int.MinValue;
					else
						intX = int.MaxValue;
				}

				try
				{
					intY = checked((int)Math.Round(y));
				}
				catch
				{
					if (y < 0)
						intY = int.MinValue;
					else
						intY = int.MaxValue;
				}

				return new Point(intX, intY);
			}
		}

		/// <summary>
		/// Returns a new point and leaves this one unchanged.
		/// </summary>
		public Point2D Offset(Vector2D vector)
		{
			return new Point2D(this.x + vector.X, this.y + vector.Y);
		}

		public override bool Equals(object obj)
		{
			Point2D p2 = obj as Point2D;
			if (p2 == null) return false;

			if (this.X == p2.X && this.Y == p2.Y)
				return true;
			else
				return false;
		}

		public override int GetHashCode()
		{
			// Equal points share a hash, but any points with the same product collide, e.g. (2,3)
			// and (3,2).
			return (this.X * this.Y).GetHashCode();
		}
		
		public override string ToString()
		{
			return x.ToString() + ", " + y.ToString();
		}

		/// <summary>
		/// Returns the min corner at index 0 and the max corner at index 1, tracking X and Y
		/// separately, so the corners need not be input points; an empty list gives null.
		/// </summary>
		public static Point2D[] MinMax(List<Point2D> pointList)
		{
			if (pointList.Count == 0) return null;

			double minX = pointList[0].X;
			double minY = pointList[0].Y;
			double maxX = pointList[0].X;
			double maxY = pointList[0].Y;

			for (int i = 1; i < pointList.Count; i++)
			{
				if (pointList[i].X < minX) minX = pointList[i].X;
				if (pointList[i].Y < minY) minY = pointList[i].Y;
				if (pointList[i].X > maxX) maxX = pointList[i].X;
				if (pointList[i].Y > maxY) maxY = pointList[i].Y;
			}

			Point2D[] pointArray = new Point2D[2];
			pointArray[0] = new Point2D(minX, minY);
			pointArray[1] = new Point2D(maxX, maxY);	
			return pointArray;
		}
	}
}
