namespace Viewer.Drawing
{
  using System.Collections.Generic;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using Viewer.Services;

  /// <summary>
  /// A segment of a circular ring of the given radius and Width, with an arrow across the ring in
  /// the middle of the segment that shows the search direction.
  /// </summary>
  public class MeasureCircleRingSegment : TeachElement
  {
    public MeasureCircleRingSegment(int x, int y, int radius, int rotation, int width, int begin, int end, ArrowDirection direction)
      : base(x, y, radius, radius, rotation)
    {
      Width = width;
      Begin = begin;
      End = end;
      Direction1 = direction;
      Capability |= TeachElementCapabilities.SupportsWidth | TeachElementCapabilities.SupportsSegment |
        TeachElementCapabilities.IsWidthResizeable | TeachElementCapabilities.IsSegmentable;
    }

    protected override GraphicsPath LocalPath()
    {
      GraphicsPath path = RingPath();
      float half = Width / 2f * (short)Direction1;
      AddArrow(path, OnEllipse(Begin + Sweep() / 2, -half), OnEllipse(Begin + Sweep() / 2, half), 3 + Width / 4f);
      return path;
    }

    internal override List<Handle> GetHandles(float unit)
    {
      return RingHandles(unit, true);
    }

    internal override void Drag(Handle handle, PointF p)
    {
      RingDrag(handle, p, true);
    }
  }
}
