using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sensor.Session;
using Sensor.Core;
using Sensor.Properties;
using Image = System.Drawing.Image;
using ImageFormat = System.Drawing.Imaging.ImageFormat;
using PixelFormat = System.Drawing.Imaging.PixelFormat;

namespace Sensor.Forms
{
	/// <summary>
	/// Loads, captures and saves the connected sensor's image, disabling the top-level control
	/// while the sensor is updated.
	/// </summary>
	public class ImageController : Component
	{
		#region Properties

		public SessionController SessionController
		{
			get { return sessionController; }
			set { sessionController = value; }
		}
		private SessionController sessionController;

		public Control TopLevelControl
		{
			get { return topLevelControl; }
			set { topLevelControl = value; }
		}
		private Control topLevelControl;

		public ViewControl ViewControl
		{
			get { return viewControl; }
			set { viewControl = value; }
		}
		private ViewControl viewControl;

		#endregion

		#region Constructor/Dispose

		public ImageController()
		{
			InitializeComponent();
		}

		public ImageController(IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		}

		#endregion

		#region Command Handlers

		public void LoadImage()
		{
			// Every command is a no-op without a session or a connected sensor.
			if (sessionController == null || sessionController.ConnectedSensor == null)
				return;

			if (uploadImageFileDialog.ShowDialog() == DialogResult.Cancel)
				return;

			// FromFile throws on unreadable or unsupported files; both failure paths show the same
			// message.
			Image image = null;
			try
			{
				image = Image.FromFile(uploadImageFileDialog.FileName);
			}
			catch
			{
				ErrorBox.Show(Resources.UnsupportedImageFormat);
				return;
			}

			// A metafile is no bitmap and cannot be sent.
			if (!(image is Bitmap))
			{
				ErrorBox.Show(Resources.UnsupportedImageFormat);
				return;
			}

			this.Enable(false);
			// Anything that is not 8-bit indexed is first converted to the camera size.
			if ((image as Bitmap).PixelFormat != PixelFormat.Format8bppIndexed)
			{
				sessionController.ConnectedSensor.Image =
					new ImageTransform(sessionController.ConnectedSensor.CameraInfo.Size).Process(image as Bitmap);
			}
			else
			{
				sessionController.ConnectedSensor.Image = image as Bitmap;
			}
			// Capture is switched off so the loaded image is not replaced by a new camera frame.
			sessionController.ConnectedSensor.CaptureEnabled = false;
			sessionController.ConnectedSensor.Commit();
			// The image property is flagged so Update fetches the processed image back from the
			// sensor.
			sessionController.ConnectedSensor.Properties["Sensor.Core.Image"].NeedsUpdate = true;
			sessionController.ConnectedSensor.Update();
			// Re-enabled before the view refresh; an exception above leaves the form disabled.
			this.Enable(true);

			updateImage();
		}

		public void SaveImage()
		{
			if (sessionController == null || sessionController.ConnectedSensor == null)
				return;

			if (saveImageFileDialog.ShowDialog() == DialogResult.Cancel)
				return;

			bool includeOverlay;
			ImageFormat format;

			// Indices follow the order of the save dialog's filter string, which is 1-based: 1 and
			// 2 PNG, 3 and 4 BMP, 5 and 6 JPEG; even indices add the overlay.
			switch (saveImageFileDialog.FilterIndex)
			{
				case 1: // PNG
					format = ImageFormat.Png;
					includeOverlay = false;
					break;
				case 2: // PNG + Overlay
					format = ImageFormat.Png;
					includeOverlay = true;
					break;
				case 3: // bitmap
					format = ImageFormat.Bmp;
					includeOverlay = false;
					break;
				case 4: // bitmap + overlay
					format = ImageFormat.Bmp;
					includeOverlay = true;
					break;
				case 5: // JPEG
					format = ImageFormat.Jpeg;
					includeOverlay = false;
					break;
				case 6: // JPEG + Overlay
					format = ImageFormat.Jpeg;
					includeOverlay = true;
					break;

				default: // none selected for some reason
					format = ImageFormat.Bmp;
					includeOverlay = false;
					break;
			}

			var currentSensorFormat = sessionController.ConnectedSensor.CurrentImageFormat;

			// The form stays disabled from here until the format is restored below, so both blocks
			// must test the same condition.
			if (currentSensorFormat == PictureFormat.JPEG)
			{
				// force the format to bitmap for overlay to have any effect

				this.Enable(false);
				sessionController.ConnectedSensor.CurrentImageFormat = PictureFormat.Bitmap;
				sessionController.ConnectedSensor.Commit();
				sessionController.ConnectedSensor.Properties["Sensor.Core.Image"].NeedsUpdate = true;
				sessionController.ConnectedSensor.Update();
			}

			// A failed save, with or without the overlay, shows the same message, and the format is
			// restored and the form enabled below all the same.
			try
			{
				if (includeOverlay)
				{
					if (viewControl == null)
					{
						// Without a view the sensor draws the overlay itself in semi-transparent blue
						// (alpha 128).
						sessionController.ConnectedSensor.GetImageWithOverlay(Color.FromArgb(128, Color.Blue)).
							Save(saveImageFileDialog.FileName, format);
					}
					else
					{
						// The view writes to the stream the dialog opens; the stream is closed after
						// either outcome.
						var stream = saveImageFileDialog.OpenFile();
						// Mono's dialog gives no stream for a file it cannot open, where .NET's throws.
						if (stream == null)
							throw new System.IO.IOException();
						if (!viewControl.SaveImage(stream, format))
							ErrorBox.Show(Resources.SaveImageFailed);
						stream.Close();
					}
				}
				else
				{
					sessionController.ConnectedSensor.Image.Save(saveImageFileDialog.FileName, format);
				}
			}
			catch
			{
				ErrorBox.Show(Resources.SaveImageFailed);
			}

			// restore the sensor image format

			if (currentSensorFormat == PictureFormat.JPEG)
			{
				sessionController.ConnectedSensor.CurrentImageFormat = currentSensorFormat;
				sessionController.ConnectedSensor.Commit();
				sessionController.ConnectedSensor.Properties["Sensor.Core.Image"].NeedsUpdate = true;
				sessionController.ConnectedSensor.Update();
				this.Enable(true);
			}
		}

		public void CaptureImage()
		{
			if (sessionController == null || sessionController.ConnectedSensor == null)
				return;

			sessionController.ConnectedSensor.CaptureImage();
			sessionController.ConnectedSensor.Update();
			updateImage();
		}

		#endregion

		#region Overrideables

		/// <summary>
		/// Expects viewControl to be set; clears the overlay and results so they do not describe
		/// the previous image.
		/// </summary>
		protected virtual void updateImage()
		{
			viewControl.Image = sessionController.ConnectedSensor.Image;
			viewControl.Overlay = null;
			viewControl.ClearFunctionResults();
		}

		/// <summary>
		/// Does nothing when no top-level control is assigned.
		/// </summary>
		protected virtual void Enable(bool enable)
		{
			if (topLevelControl != null)
				topLevelControl.Enabled = enable;
		}

		#endregion

		#region Component Overrides

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources =
				new System.ComponentModel.ComponentResourceManager(typeof(ImageController));
			this.uploadImageFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.saveImageFileDialog = new System.Windows.Forms.SaveFileDialog();
			// 
			// uploadImageFileDialog
			// 
			this.uploadImageFileDialog.DefaultExt = "bmp";
			resources.ApplyResources(this.uploadImageFileDialog, "uploadImageFileDialog");
			this.uploadImageFileDialog.SupportMultiDottedExtensions = true;
			// 
			// saveImageFileDialog
			// 
			resources.ApplyResources(this.saveImageFileDialog, "saveImageFileDialog");
			this.saveImageFileDialog.SupportMultiDottedExtensions = true;
		}
		#endregion

		#region Designer generated fields

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.OpenFileDialog uploadImageFileDialog;
		private System.Windows.Forms.SaveFileDialog saveImageFileDialog;

		#endregion

	}
}
