/*
 * Declares a viewer service holding a background image and back color, with pixel lookup and
 * image-change notification.
 */
namespace Viewer.Services
{
  using System;
  using System.Drawing;

  public interface IBackgroundImageService : IViewerService
  {
    Image       Image { get; set; }
    Color       BackColor { get; set; }
    Color       GetPixel(int x, int y);
    event EventHandler ImageChanged;
    void                OnImageChanged(EventArgs eventArgs);
  }
}
