namespace Foundation.Mathematics
{
	public class LineSegment2D : Line2D
	{
		/// <summary>
		/// The vector spans start to end, so a parameter in 0..1 covers exactly the segment.
		/// </summary>
		public LineSegment2D(Point2D startPoint, Point2D endPoint) : base(new Vector2D(endPoint.X - startPoint.X, endPoint.Y - startPoint.Y), startPoint) { }

		public Point2D EndPoint
		{
			get { return Point.Offset(this.Vector); }
			// Setting the end point keeps the start point and recomputes the vector.
			set { this.Vector = new Vector2D(value.X - Point.X, value.Y - Point.Y); }
		}

		public override Point2D CalculateIntersectionPoint(Line2D line2, ref double a)
		{
			double bunbo = this.Vector.Y * line2.Vector.X - line2.Vector.Y * this.Vector.X;
			if (bunbo == 0) return null;

			a = (line2.Point.Y * line2.Vector.X + this.Point.X * line2.Vector.Y - line2.Point.X * line2.Vector.Y - this.Point.Y * line2.Vector.X) / bunbo; // a s.t. {0 <= a <= 1}
			// Only this segment is bounded here; the other line is not clipped.
			if (a < 0d || a > 1d) return null;
			double intersectionX = this.Point.X + a * this.Vector.X;
			double intersectionY = this.Point.Y + a * this.Vector.Y;
			return new Point2D(intersectionX, intersectionY);
		}

		public Point2D CalculateIntersectionPoint(Ray2D ray2)
		{
			double a = 0;
			double bunbo = 0;
			// The name bunbo is reused here to receive the ray parameter b.
			return CalculateIntersectionPoint(ray2, ref a, ref bunbo);
		}

		public Point2D CalculateIntersectionPoint(Ray2D ray2, ref double a, ref double b)
		{
			double temp = this.Vector.X * ray2.Vector.Y - this.Vector.Y * ray2.Vector.X;
			if (temp == 0) return null;

			a = (this.Point.Y * ray2.Vector.X - ray2.Point.Y * ray2.Vector.X - this.Point.X * ray2.Vector.Y + ray2.Point.X * ray2.Vector.Y) / temp; // a s.t. {0 <= a <= 1}
			// b is solved from whichever ray component is non-zero, to avoid division by zero; a
			// zero ray vector gives null.
			if (ray2.Vector.Y != 0)
				b = (a * this.Vector.Y + this.Point.Y - ray2.Point.Y) / ray2.Vector.Y;
			else if (ray2.Vector.X != 0)
				b = (a * this.Vector.X + this.Point.X - ray2.Point.X) / ray2.Vector.X;
			else
				return null;

			// The segment parameter must lie in 0..1 and the ray parameter must not be negative,
			// so both shapes are clipped.
			if(a < 0d || a > 1d || b < 0d) return null;
			double intersectionX = this.Point.X + a * this.Vector.X;
			double intersectionY = this.Point.Y + a * this.Vector.Y;
			return new Point2D(intersectionX, intersectionY);
		}

		public override string ToString()
		{
			return "Start Point: " + Point.ToString() + ", End Point: " + EndPoint.ToString();
		}
	}
}
