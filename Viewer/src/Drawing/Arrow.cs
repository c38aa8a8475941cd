/*
 * Arrow is a TeachElement built from two points. The constructor turns them into center,
 * half-length and rotation, and drawing and hit testing then work in the local frame, where the
 * arrow lies along the x axis.
 */
namespace Viewer.Drawing
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Drawing.Drawing2D;

  /// <summary>
  /// An arrow from StartPoint to EndPoint; Center is its middle, DeltaX half its length and
  /// Rotation its direction.
  /// </summary>
  public class Arrow : TeachElement
  {
    /// <summary>
    /// Rotation is in hundredths of a degree. From (0,0) to (0,10) gives π/2, so 9000, a
    /// half-length of 5 and center (0,5).
    /// </summary>
    public Arrow(Point from, Point to)
      : base((from.X + to.X) / 2, (from.Y + to.Y) / 2,
        (int)Math.Round(Math.Sqrt(Math.Pow(to.X - from.X, 2) + Math.Pow(to.Y - from.Y, 2)) / 2), 0,
        (int)Math.Round(Math.Atan2(to.Y - from.Y, to.X - from.X) * 18000d / Math.PI))
    {
      StartPoint = from;
      EndPoint = to;
    }

    public override Point GetTextCenter()
    {
      return Center;
    }

    protected override GraphicsPath LocalPath()
    {
      GraphicsPath path = new GraphicsPath();
      AddArrow(path, new PointF(-DeltaX, 0), new PointF(DeltaX, 0), 8);
      return path;
    }

    internal override bool HitTest(PointF p, float unit)
    {
      PointF local = ToLocal(p);
      // A hit lies within 3 screen pixels of the shaft and between its ends.
      return Math.Abs(local.Y) <= 3 * unit && Math.Abs(local.X) <= DeltaX;
    }

    internal override List<Handle> GetHandles(float unit)
    {
      return new List<Handle>();
    }
  }
}
