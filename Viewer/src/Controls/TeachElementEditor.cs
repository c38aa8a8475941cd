namespace Viewer.Controls
{
  using System;
  using System.Diagnostics;
  using System.Drawing;
  using System.Windows.Forms;
  using Viewer.Drawing;
  using Viewer.Services;

  /// <summary>
  /// Edits the teach elements of an ImageView with the mouse, as each element's capabilities
  /// allow: a handle drags a corner, the rotation, a width or a segment end; the body moves the
  /// element. StateChanged reports Begin when the user presses on an element and End when the
  /// user lets go after changing it. A double-click edits the points of a polygon.
  /// </summary>
  public class TeachElementEditor
  {
    #region Fields
    private ImageView view;
    private ToolTip toolTip;
    private TeachElement active;
    private TeachElement.Handle? handle;
    private StateChangedEventArgs.OperationType operation;
    private PointF start;
    private Point moved;
    private bool changed;
    private TeachElement hovered;
    #endregion

    internal TeachElementEditor(ImageView view)
    {
      this.view = view;
      MaximumPolygonCount = int.MaxValue;
      MaximumPolygonPointCount = int.MaxValue;
    }

    #region Properties
    /// <summary>
    /// Shows the geometry of the element under the mouse in a tool tip.
    /// </summary>
    public bool ShowToolTips { get; set; }

    /// <summary>
    /// Writes each state change to the trace.
    /// </summary>
    public bool DebugOutput { get; set; }

    /// <summary>
    /// The most polygons that a polygon element may have.
    /// </summary>
    public int MaximumPolygonCount { get; set; }

    /// <summary>
    /// The most points that one polygon may have.
    /// </summary>
    public int MaximumPolygonPointCount { get; set; }
    #endregion

    #region Mouse
    internal void MouseDown(PointF p, float unit)
    {
      if (!view.Enabled)
        return;
      active = null;
      // handles first, from the topmost element down, then the bodies
      for (int i = view.TeachElementService.TeachElements.Count - 1; i >= 0 && active == null; i--)
      {
        TeachElement element = Editable(i);
        if (element != null)
          foreach (TeachElement.Handle h in element.GetHandles(unit))
          {
            PointF at = element.ToImage(h.Local);
            if (Math.Abs(at.X - p.X) <= 5 * unit && Math.Abs(at.Y - p.Y) <= 5 * unit)
            {
              active = element;
              handle = h;
              operation = h.Type;
            }
          }
      }
      for (int i = view.TeachElementService.TeachElements.Count - 1; i >= 0 && active == null; i--)
      {
        TeachElement element = Editable(i);
        if (element != null && element.GetCapability(TeachElementCapabilities.IsMoveable) && element.HitTest(p, unit))
        {
          active = element;
          handle = null;
          operation = StateChangedEventArgs.OperationType.Move;
        }
      }
      if (active == null)
        return;
      start = p;
      moved = Point.Empty;
      changed = false;
      Notify(StateChangedEventArgs.OperationState.Begin, operation, active);
    }

    internal void MouseMove(PointF p, float unit)
    {
      if (active != null)
      {
        // the mouse left the view while dragging: the element stays where it was dragged last
        if (float.IsNaN(p.X))
          return;
        if (handle != null)
          active.Drag(handle.Value, active.ToLocal(p));
        else
        {
          Point delta = Point.Round(new PointF(p.X - start.X, p.Y - start.Y));
          active.Move(delta.X - moved.X, delta.Y - moved.Y);
          moved = delta;
        }
        changed = true;
        view.Invalidate();
        return;
      }
      TeachElement over = null;
      for (int i = view.TeachElementService.TeachElements.Count - 1; i >= 0 && over == null && !float.IsNaN(p.X); i--)
      {
        TeachElement element = Editable(i);
        if (element != null && element.HitTest(p, unit))
          over = element;
      }
      if (over == hovered)
        return;
      if (hovered != null)
        hovered.IsHighlighted = false;
      hovered = over;
      if (hovered != null && hovered.GetCapability(TeachElementCapabilities.SupportsHighlight))
        hovered.IsHighlighted = true;
      if (ShowToolTips || toolTip != null)
        ShowToolTip();
    }

    internal void MouseUp()
    {
      if (active != null && changed)
        Notify(StateChangedEventArgs.OperationState.End, operation, active);
      active = null;
    }

    /// <summary>
    /// Adds or removes a point or a polygon of the polygon under the mouse.
    /// </summary>
    internal void DoubleClick(PointF p, float unit)
    {
      if (!view.Enabled)
        return;
      for (int i = view.TeachElementService.TeachElements.Count - 1; i >= 0; i--)
      {
        Polygon polygon = Editable(i) as Polygon;
        if (polygon == null || !polygon.GetCapability(TeachElementCapabilities.IsResizeable))
          continue;
        StateChangedEventArgs.OperationType? type = polygon.Edit(p, unit, MaximumPolygonCount, MaximumPolygonPointCount);
        if (type == null)
          continue;
        view.Invalidate();
        Notify(StateChangedEventArgs.OperationState.Begin, type.Value, polygon);
        Notify(StateChangedEventArgs.OperationState.End, type.Value, polygon);
        return;
      }
    }
    #endregion

    #region Helpers
    /// <summary>
    /// The element at index i, if the user may edit it.
    /// </summary>
    private TeachElement Editable(int i)
    {
      TeachElement element = view.TeachElementService.TeachElements[i] as TeachElement;
      if (element == null || !element.GetCapability(TeachElementCapabilities.IsSensitive | TeachElementCapabilities.IsVisible))
        return null;
      return element;
    }

    private void Notify(StateChangedEventArgs.OperationState state, StateChangedEventArgs.OperationType type, TeachElement element)
    {
      if (DebugOutput)
        Trace.WriteLine(new StateChangedEventArgs(state, type, element).ToString());
      view.TeachElementService.NotifyStateChanged(state, type, element);
    }

    private void ShowToolTip()
    {
      if (toolTip == null)
        toolTip = new ToolTip();
      if (!ShowToolTips || hovered == null)
      {
        toolTip.SetToolTip(view, null);
        return;
      }
      toolTip.SetToolTip(view, String.Format("{0} {1}: ({2}, {3}) {4} x {5}, {6}°", hovered.TitleText, hovered.Name,
        hovered.Center.X, hovered.Center.Y, 2 * hovered.DeltaX, 2 * hovered.DeltaY, hovered.Rotation / 100.0));
    }

    /// <summary>
    /// Marks the handles of the element under the mouse or being edited.
    /// </summary>
    internal void DrawHandles(Graphics g, float unit)
    {
      TeachElement element = active ?? hovered;
      if (element == null || !view.Enabled)
        return;
      using (Pen pen = new Pen(element.BorderColor, unit))
        foreach (TeachElement.Handle h in element.GetHandles(unit))
        {
          PointF at = element.ToImage(h.Local);
          g.DrawRectangle(pen, at.X - 3 * unit, at.Y - 3 * unit, 6 * unit, 6 * unit);
        }
    }
    #endregion
  }
}
