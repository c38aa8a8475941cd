namespace Viewer.Drawing
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using Foundation.Mathematics;

  /// <summary>
  /// A straight line through Center in the direction Rotation, drawn across the whole image.
  /// </summary>
  public class Line : TeachElement
  {
    /// <summary>
    /// Half the drawn length, enough for any image.
    /// </summary>
    protected const float Reach = 10000;

    public Line(int x, int y, int rotation) : base(x, y, 0, 0, rotation) { }

    public Line(Point point, int rotation) : base(point.X, point.Y, 0, 0, rotation) { }

    public Line(Line2D line)
      : this(line.Point.IntPoint, (int)Math.Round(line.Vector.Angle * 18000d / Math.PI)) { }

    /// <summary>
    /// Where the line starts, in the element's frame.
    /// </summary>
    protected virtual float From { get { return -Reach; } }

    public override Point GetTextCenter()
    {
      return Center;
    }

    protected override GraphicsPath LocalPath()
    {
      GraphicsPath path = new GraphicsPath();
      path.AddLine(From, 0, Reach, 0);
      return path;
    }

    internal override bool HitTest(PointF p, float unit)
    {
      PointF local = ToLocal(p);
      return Math.Abs(local.Y) <= 3 * unit && local.X >= From;
    }

    internal override List<Handle> GetHandles(float unit)
    {
      return RotateHandle(unit, 20 * unit);
    }
  }
}
