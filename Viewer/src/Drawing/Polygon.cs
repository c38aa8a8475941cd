namespace Viewer.Drawing
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using Viewer.Services;

  /// <summary>
  /// A group of polygons whose points are image pixels; the polygons inside others are holes. A
  /// point whose connection is CircleSegment bends the side to the next point by its Height.
  /// Center and DeltaX/DeltaY follow the points' bounding box; the rotation stays 0.
  /// </summary>
  public class Polygon : TeachElement
  {
    public Polygon()
    {
      PolygonGroup = new ObservableList<ObservableList<PolygonPoint>>();
      SetCapability(TeachElementCapabilities.IsRotateable, false);
    }

    public override Point Center
    {
      get { RectangleF box = Bounds(); return Point.Round(new PointF(box.X + box.Width / 2, box.Y + box.Height / 2)); }
      set { Point center = Center; Move(value.X - center.X, value.Y - center.Y); }
    }

    public override int DeltaX { get { return (int)Math.Round(Bounds().Width / 2); } set { } }

    public override int DeltaY { get { return (int)Math.Round(Bounds().Height / 2); } set { } }

    public override int Rotation { get { return 0; } set { } }

    private RectangleF Bounds()
    {
      float left = float.MaxValue, top = float.MaxValue, right = float.MinValue, bottom = float.MinValue;
      foreach (ObservableList<PolygonPoint> polygon in PolygonGroup)
        foreach (PolygonPoint point in polygon)
        {
          left = Math.Min(left, (float)point.X);
          top = Math.Min(top, (float)point.Y);
          right = Math.Max(right, (float)point.X);
          bottom = Math.Max(bottom, (float)point.Y);
        }
      return left > right ? RectangleF.Empty : RectangleF.FromLTRB(left, top, right, bottom);
    }

    protected override GraphicsPath LocalPath()
    {
      GraphicsPath path = new GraphicsPath(FillMode.Alternate);
      Point center = Center;
      foreach (ObservableList<PolygonPoint> polygon in PolygonGroup)
      {
        path.StartFigure();
        for (int i = 0; i < polygon.Count; i++)
        {
          PolygonPoint a = polygon[i], b = polygon[(i + 1) % polygon.Count];
          PointF from = new PointF((float)a.X - center.X, (float)a.Y - center.Y), to = new PointF((float)b.X - center.X, (float)b.Y - center.Y);
          if (a.Connection == PolygonPoint.ConnectionType.CircleSegment && a.Height != 0)
          {
            // a quadratic curve through the point that lies Height off the middle of the side
            double length = Math.Sqrt(Math.Pow(to.X - from.X, 2) + Math.Pow(to.Y - from.Y, 2));
            float nx = (float)((from.Y - to.Y) / length * 2 * a.Height), ny = (float)((to.X - from.X) / length * 2 * a.Height);
            PointF control = new PointF((from.X + to.X) / 2 + nx, (from.Y + to.Y) / 2 + ny);
            path.AddBezier(from, new PointF(from.X + (control.X - from.X) * 2 / 3, from.Y + (control.Y - from.Y) * 2 / 3),
              new PointF(to.X + (control.X - to.X) * 2 / 3, to.Y + (control.Y - to.Y) * 2 / 3), to);
          }
          else
            path.AddLine(from, to);
        }
        path.CloseFigure();
      }
      return path;
    }

    /// <summary>
    /// Each point is a handle; Index holds the polygon's number in the upper and the point's in
    /// the lower 16 bits.
    /// </summary>
    internal override List<Handle> GetHandles(float unit)
    {
      List<Handle> handles = new List<Handle>();
      Point center = Center;
      if (GetCapability(TeachElementCapabilities.IsResizeable))
        for (int i = 0; i < PolygonGroup.Count; i++)
          for (int j = 0; j < PolygonGroup[i].Count; j++)
            handles.Add(new Handle((float)PolygonGroup[i][j].X - center.X, (float)PolygonGroup[i][j].Y - center.Y, StateChangedEventArgs.OperationType.Resize, i << 16 | j));
      return handles;
    }

    internal override void Drag(Handle handle, PointF p)
    {
      PointF image = ToImage(p);
      PolygonPoint point = PolygonGroup[handle.Index >> 16][handle.Index & 0xffff];
      point.X = Math.Round(image.X);
      point.Y = Math.Round(image.Y);
    }

    internal override void Move(int dx, int dy)
    {
      foreach (ObservableList<PolygonPoint> polygon in PolygonGroup)
        foreach (PolygonPoint point in polygon)
        {
          point.X += dx;
          point.Y += dy;
        }
    }

    /// <summary>
    /// A double-click on a point removes it (or its polygon, when only three are left and another
    /// polygon remains), on a side inserts a point, inside the polygon adds a small new polygon,
    /// all within the limits. Returns the operation done, or null.
    /// </summary>
    internal StateChangedEventArgs.OperationType? Edit(PointF p, float unit, int maximumPolygonCount, int maximumPointCount)
    {
      float reach = 5 * unit;
      for (int i = 0; i < PolygonGroup.Count; i++)
        for (int j = 0; j < PolygonGroup[i].Count; j++)
          if (Distance(p, PolygonGroup[i][j].X, PolygonGroup[i][j].Y, PolygonGroup[i][j].X, PolygonGroup[i][j].Y) <= reach)
          {
            if (PolygonGroup[i].Count > 3)
            {
              PolygonGroup[i].RemoveAt(j);
              return StateChangedEventArgs.OperationType.Resize;
            }
            if (PolygonGroup.Count == 1)
              return null;
            PolygonGroup.RemoveAt(i);
            return StateChangedEventArgs.OperationType.RemovePolygon;
          }
      foreach (ObservableList<PolygonPoint> polygon in PolygonGroup)
        for (int j = 0; j < polygon.Count; j++)
        {
          PolygonPoint a = polygon[j], b = polygon[(j + 1) % polygon.Count];
          if (Distance(p, a.X, a.Y, b.X, b.Y) <= reach)
          {
            if (polygon.Count >= maximumPointCount)
              return null;
            polygon.Insert(j + 1, new PolygonPoint(Math.Round(p.X), Math.Round(p.Y), PolygonPoint.ConnectionType.Straight, 0));
            return StateChangedEventArgs.OperationType.Resize;
          }
        }
      if (!HitTest(p, unit) || PolygonGroup.Count >= maximumPolygonCount || maximumPointCount < 3)
        return null;
      double size = 10 * unit;
      ObservableList<PolygonPoint> added = new ObservableList<PolygonPoint>();
      added.Add(new PolygonPoint(Math.Round(p.X), Math.Round(p.Y - size), PolygonPoint.ConnectionType.Straight, 0));
      added.Add(new PolygonPoint(Math.Round(p.X + size), Math.Round(p.Y + size), PolygonPoint.ConnectionType.Straight, 0));
      added.Add(new PolygonPoint(Math.Round(p.X - size), Math.Round(p.Y + size), PolygonPoint.ConnectionType.Straight, 0));
      PolygonGroup.Add(added);
      return StateChangedEventArgs.OperationType.AddPolygon;
    }

    /// <summary>
    /// Distance of a point from the segment a-b.
    /// </summary>
    private static double Distance(PointF p, double ax, double ay, double bx, double by)
    {
      double dx = bx - ax, dy = by - ay, length = dx * dx + dy * dy;
      double t = length == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - ax) * dx + (p.Y - ay) * dy) / length));
      return Math.Sqrt(Math.Pow(p.X - ax - t * dx, 2) + Math.Pow(p.Y - ay - t * dy, 2));
    }
  }
}
