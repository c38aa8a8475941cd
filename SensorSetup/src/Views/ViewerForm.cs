/*
 * Dockable window filled by a single ViewControl, which is registered as its SessionUserControl;
 * the caption and tab text come from the localized resources once the designer code has built the
 * control.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Viewer.Services;
using System.Drawing;
using Sensor.Properties;
using Foundation;

namespace Sensor.Forms.Views
{
	/// <summary>
	/// The <c>ViewerForm</c> is the view in a window of
	/// the <c>ViewControl</c>.
	/// </summary>
	public class ViewerForm : SensorDockContent
	{
		private IContainer components;
		
		/// <summary>
		/// The <c>ViewControl</c> is the view in this window.
		/// </summary>
		public ViewControl viewControl;
		
		public ViewerForm()
		{
			// Builds viewControl docked to fill the window, with a minimum size of 400 by 50; the
			// form's AutoScrollMinSize of 408 by 50 brings up scroll bars before the window gets
			// smaller than that.
			InitializeComponent();
			Text = Properties.Resources.WTViewerForm;
			TabText = Properties.Resources.WTViewerForm;
		}
		
		/// <summary>
		/// A method called to clean up the resources used.
		/// </summary>
		/// <param name="disposing"><c>true</c> if managed resources should be disposed; otherwise, <c>false</c>.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Windows.Forms Designer generated code
		
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewerForm));
			this.viewControl = new Sensor.Forms.ViewControl();
			this.SuspendLayout();
			// 
			// viewControl
			// 
			this.viewControl.BackColor = System.Drawing.SystemColors.Control;
			this.viewControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.viewControl.Image = null;
			this.viewControl.Location = new System.Drawing.Point(0, 0);
			this.viewControl.MinimumSize = new System.Drawing.Size(400, 50);
			this.viewControl.Name = "viewControl";
			this.viewControl.Overlay = null;
			this.viewControl.SessionController = null;
			this.viewControl.ShowGeometry = true;
			this.viewControl.ShownResultTypeNumber = 0;
			this.viewControl.Size = new System.Drawing.Size(495, 397);
			this.viewControl.TabIndex = 0;
			this.viewControl.UiController = null;
			// 
			// ViewerForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(408, 50);
			this.ClientSize = new System.Drawing.Size(495, 397);
			this.Controls.Add(this.viewControl);
			this.HideOnClose = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ViewerForm";
			this.SessionUserControl = this.viewControl;
			this.Text = "ViewerForm";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
