namespace Viewer.Services
{
  /// <summary>
  /// The common base of the services that a viewer offers.
  /// </summary>
  public interface IViewerService
  {
  }
}
