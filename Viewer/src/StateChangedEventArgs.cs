namespace Viewer.Services
{
  using System;

  /// <summary>
  /// Informs other objects about a state change of a TeachElement
  /// </summary>
  public class StateChangedEventArgs : EventArgs
  {
    #region Enumerations
    /// <summary>
    /// Informs whether operation wad started or stopped
    /// </summary>
    public enum OperationState
    {
      /// <summary>
      /// The user started an operation
      /// </summary>
      Begin,
      /// <summary>
      /// The user finished an operation
      /// </summary>
      End,
      Ended = End
    }
    /// <summary>
    /// Informs which operation the user started or finished
    /// </summary>
    public enum OperationType
    {
      /// <summary>
      /// User moved element
      /// </summary>
      Move,
      /// <summary>
      /// User resized element
      /// </summary>
      Resize,
      /// <summary>
      /// User rotated element
      /// </summary>
      Rotate,
      /// <summary>
      /// User changed length
      /// </summary>
      SegmentResize,
      /// <summary>
      /// User changed width
      /// </summary>
      WidthResize,
      /// <summary>
      /// Add a polygon
      /// </summary>
      AddPolygon,
      /// <summary>
      /// Remove a polygon
      /// </summary>
      RemovePolygon
    }
    #endregion
    #region Private variables
    /// <summary>
    /// TeachElement whose state has changed
    /// </summary>
    private ITeachElement        _teachElement;
    /// <summary>
    /// Holds the state of the operation (begin/end)
    /// </summary>
    private OperationState     _state;
    /// <summary>
    /// Holds the type of the operation (Resize/Move)
    /// </summary>
    private OperationType      _type;

    #endregion
    #region Overrides
    /// <summary>
    /// Returns diagnosis string
    /// </summary>
    /// <returns>Diagnosis string</returns> 
    public override string ToString()
    {
      // A null element yields the fixed text "Invalid" rather than throwing, so logging an event
      // built without an element stays safe for diagnostics.
      if (TeachElement != null)
        return TeachElement.Name + " " + State.ToString() + " " + Type.ToString();
      else
        return "Invalid";
    }
    #endregion
    #region Public methods
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="state">State of the operation</param>
    /// <param name="type">operation type (Resize/Move)</param>
    /// <param name="teachElement">TeachElement affected by the operation</param>
		public StateChangedEventArgs(OperationState state, OperationType type, ITeachElement teachElement)
		{
      // The constructor stores the values unchecked, so a null teachElement is accepted here and
      // only shows up later through ToString and TeachElement.
      _state = state;
      _type = type;
      // All three fields are set once here and have no setters, so the event arguments cannot
      // change while handlers run in turn.
      _teachElement = teachElement;
		}
    #endregion
    #region Public properties
    /// <summary>
    /// Returns TeachElement
    /// </summary>
    public ITeachElement TeachElement
    {
      // This may return null when the event was built without an element, so handlers should check
      // it before use.
      get
      {
        return _teachElement;
      }
    }
    /// <summary>
    /// Returns state of the operation (begin/end)
    /// </summary>
    public OperationState State
    {
      // Begin and End come in pairs for one edit, so a listener can defer costly work until the
      // End notice arrives.
      get
      {
        return _state;
      }
    }
    /// <summary>
    /// Returns type of the operation (Resize/Move)
    /// </summary>
    public OperationType Type
    {
      // Besides the geometric edits, the type also covers adding and removing a polygon, so
      // handlers should not assume that only the size or position changed.
      get
      {
        return _type;
      }
    }
    #endregion
  }
}
