namespace Viewer.Services
{
  /// <summary>
  /// Summary description for IOffScreenService.
  /// </summary>
  public interface IOffScreenService
  {
    /// <summary>
    /// Adding and removing are kept per element, so every Add should be paired with a Remove when
    /// the element goes away.
    /// </summary>
    void Add(ITeachElement teachElement);
    void Remove(ITeachElement teachElement);
  }
}
