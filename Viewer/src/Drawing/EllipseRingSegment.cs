namespace Viewer.Drawing
{
  using System.Collections.Generic;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using Viewer.Services;

  /// <summary>
  /// A segment from Begin to End (1/100 degree) of an elliptic ring of the given Width that is
  /// centered on the ellipse DeltaX/DeltaY.
  /// </summary>
  public class EllipseRingSegment : TeachElement
  {
    public EllipseRingSegment(int x, int y, int deltaX, int deltaY, int rotation, int width, int begin, int end)
      : base(x, y, deltaX, deltaY, rotation)
    {
      Width = width;
      Begin = begin;
      End = end;
      Capability |= TeachElementCapabilities.SupportsWidth | TeachElementCapabilities.SupportsSegment |
        TeachElementCapabilities.IsWidthResizeable | TeachElementCapabilities.IsSegmentable;
    }

    protected override GraphicsPath LocalPath()
    {
      return RingPath();
    }

    internal override List<Handle> GetHandles(float unit)
    {
      return RingHandles(unit, false);
    }

    internal override void Drag(Handle handle, PointF p)
    {
      RingDrag(handle, p, false);
    }
  }
}
