/*
 * Caliper is a TeachElement with two search rectangles on the local x axis, centered at −Offset
 * and +Offset. Each has its own half extents and an arrow whose direction comes from an
 * ArrowDirection. DeltaX, DeltaY and Area are derived from these fields, while GetHandles and Drag
 * edit them in the local frame.
 */
namespace Viewer.Drawing
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using Viewer.Services;

  /// <summary>
  /// Two search rectangles Offset left and right of the center, DeltaX1/DeltaY1 and
  /// DeltaX2/DeltaY2 their half extents; each arrow points outward for insideToOutside.
  /// </summary>
  public class Caliper : TeachElement
  {
    public Caliper(int x, int y, ArrowDirection direction1, ArrowDirection direction2, short offset, int deltaX1, int deltaY1, int deltaX2, int deltaY2, int rotation)
      : base(x, y, 0, 0, rotation)
    {
      Direction1 = direction1;
      Direction2 = direction2;
      Offset = offset;
      DeltaX1 = deltaX1;
      DeltaY1 = deltaY1;
      DeltaX2 = deltaX2;
      DeltaY2 = deltaY2;
      Capability |= TeachElementCapabilities.SupportsWidth | TeachElementCapabilities.IsWidthResizeable;
    }

    /// <summary>
    /// The setters are empty, so anything that assigns DeltaX or DeltaY has no effect. The outer
    /// extent follows the rectangles: Offset 50 with DeltaX1 20 and DeltaX2 30 gives DeltaX 80.
    /// </summary>
    public override int DeltaX { get { return Offset + Math.Max(DeltaX1, DeltaX2); } set { } }

    public override int DeltaY { get { return Math.Max(DeltaY1, DeltaY2); } set { } }

    /// <summary>
    /// Sums both full rectangles: DeltaX1 20, DeltaY1 10, DeltaX2 30 and DeltaY2 15 give 4 · (200 +
    /// 450) = 2600.
    /// </summary>
    public override int Area { get { return 4 * (DeltaX1 * DeltaY1 + DeltaX2 * DeltaY2); } }

    protected override GraphicsPath LocalPath()
    {
      GraphicsPath path = new GraphicsPath();
      path.AddRectangle(new RectangleF(-Offset - DeltaX1, -DeltaY1, 2 * DeltaX1, 2 * DeltaY1));
      path.AddRectangle(new RectangleF(Offset - DeltaX2, -DeltaY2, 2 * DeltaX2, 2 * DeltaY2));
      // The direction's number is used as a sign factor: with 1 the left arrow runs leftward and
      // the right one rightward, with −1 both are reversed. Heads are capped at 8 and shrink for
      // narrow rectangles.
      int s1 = (short)Direction1, s2 = (short)Direction2;
      AddArrow(path, new PointF(-Offset + s1 * DeltaX1, 0), new PointF(-Offset - s1 * DeltaX1, 0), Math.Min(DeltaX1, 8));
      AddArrow(path, new PointF(Offset - s2 * DeltaX2, 0), new PointF(Offset + s2 * DeltaX2, 0), Math.Min(DeltaX2, 8));
      return path;
    }

    /// <summary>
    /// The outer corners resize the rectangles, the top middle of the right one sets the Offset.
    /// </summary>
    internal override List<Handle> GetHandles(float unit)
    {
      List<Handle> handles = RotateHandle(unit, Offset + DeltaX2);
      if (GetCapability(TeachElementCapabilities.IsResizeable))
      {
        handles.Add(new Handle(-Offset - DeltaX1, -DeltaY1, StateChangedEventArgs.OperationType.Resize, 1));
        handles.Add(new Handle(Offset + DeltaX2, -DeltaY2, StateChangedEventArgs.OperationType.Resize, 2));
      }
      if (GetCapability(TeachElementCapabilities.IsWidthResizeable))
        handles.Add(new Handle(Offset, -DeltaY2, StateChangedEventArgs.OperationType.WidthResize, 0));
      return handles;
    }

    internal override void Drag(Handle handle, PointF p)
    {
      // The offset is the point's distance from the center along x, so dragging past the center
      // does not swap the rectangles' sides.
      if (handle.Type == StateChangedEventArgs.OperationType.WidthResize)
        Offset = (int)Math.Round(Math.Abs(p.X));
      else if (handle.Type == StateChangedEventArgs.OperationType.Resize && handle.Index == 1)
      {
        // Half extents are measured from the rectangle's own center. With Offset 50, dragging
        // corner 1 to x = −90 gives DeltaX1 = 40.
        DeltaX1 = (int)Math.Round(Math.Abs(p.X + Offset));
        DeltaY1 = (int)Math.Round(Math.Abs(p.Y));
      }
      else if (handle.Type == StateChangedEventArgs.OperationType.Resize)
      {
        DeltaX2 = (int)Math.Round(Math.Abs(p.X - Offset));
        DeltaY2 = (int)Math.Round(Math.Abs(p.Y));
      }
      else
        base.Drag(handle, p);
    }
  }
}
