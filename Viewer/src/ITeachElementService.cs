/*
 * Declares a viewer service exposing an observable list of teach elements and a StateChanged
 * event; NotifyStateChanged takes state, operation type and element in the StateChangedEventArgs
 * constructor's order.
 */
namespace Viewer.Services
{
  using System;


  /// <summary>
  /// Summary description for ITeachElementService.
  /// </summary>
  public interface ITeachElementService : IViewerService
  {
    ObservableList<ITeachElement> TeachElements { get; }
    event EventHandler<StateChangedEventArgs> StateChanged;
    void                                      NotifyStateChanged(StateChangedEventArgs.OperationState state, StateChangedEventArgs.OperationType type, ITeachElement teachElement);
  }
}
