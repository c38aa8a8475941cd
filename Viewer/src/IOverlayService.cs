/*
 * Declares a viewer service for an overlay image with a color and an integer opacity, each paired
 * by name with its own change event.
 */
namespace Viewer.Services
{
  using System;
  using System.Drawing;

  /// <summary>
  /// Summary description for IOverlayService.
  /// </summary>
  public interface IOverlayService : IViewerService
  {
    Image       Overlay { get; set;}
    Color       Color { get; set; }
    int         Opacity { get; set; }
    event EventHandler OverlayChanged;
    event EventHandler OpacityChanged;
    event EventHandler ColorChanged;
  }
}
