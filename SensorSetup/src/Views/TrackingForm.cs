/*
 * Hosts a TrackingControl above a FunctionPanel in a dockable window, each inside its own group
 * box; the control is wired to that panel and registered as the window's SessionUserControl. On
 * activation the window refreshes the session controller, decides which function the session has
 * selected, and records itself as the UiController's current dock panel.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Sensor.Model;
using Sensor.Properties;
using Foundation;

namespace Sensor.Forms.Views
{
	/// <summary>
	/// The <c>TrackingForm</c> is the view in a window of
	/// the <c>TrackingControl</c>.
	/// </summary>
	public class TrackingForm : SensorDockContent {
		
		private IContainer components;
		public FunctionPanel trackingPanel;
		private GroupBox trackingParameterGroup;
		/// <summary>
		/// The <c>TrackingControl</c> is the view in this window.
		/// </summary>
		public TrackingControl trackingControl;
		private GroupBox trackingControlGroup;
		
		/// <summary>
		/// constructs the <c>TrackingForm</c>
		/// </summary>
		public TrackingForm()
		{
			// Must run first because it creates the group boxes, and the localized titles written
			// below would fail on null fields otherwise.
			InitializeComponent();
			
			Text = Properties.Resources.WTTrackingForm;
			TabText = Properties.Resources.WTTrackingForm;
			
			trackingControlGroup.Text = Properties.Resources.GTFunctionType;		
			trackingParameterGroup.Text = Properties.Resources.GTParameters;			
		}
		
        /// <summary>
        /// <see cref="SensorDockContent.DockContent_Activated"/>
        /// </summary>
        public override void DockContent_Activated() {
        	SetSessionController();
			if (trackingControl.SessionController != null) {
		        // The tracking function is selected only when a sensor is connected, that sensor
		        // has an active program, and the program has a tracking function; if any link is
		        // missing the selection is set to null, so no earlier selection is left in place.
		        if (trackingControl.SessionController.ConnectedSensor != null
		            && trackingControl.SessionController.ConnectedSensor.ActiveProgram != null
		            && trackingControl.SessionController.ConnectedSensor.ActiveProgram.HasTrackingFunction) {
		            trackingControl.SessionController.SelectedFunction =
		                trackingControl.SessionController.ConnectedSensor.ActiveProgram.TrackingFunction;
		        }
		        else {
		        	trackingControl.SessionController.SelectedFunction = null;
		        }
			}
        	UiController.CurrentDockPanel = this;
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
		
		#region Windows.Forms-Designer generated code

		
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrackingForm));
			this.trackingPanel = new Sensor.Forms.FunctionPanel();
			this.trackingParameterGroup = new System.Windows.Forms.GroupBox();
			this.trackingControl = new Sensor.Forms.TrackingControl();
			this.trackingControlGroup = new System.Windows.Forms.GroupBox();
			this.trackingParameterGroup.SuspendLayout();
			this.trackingControlGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// trackingPanel
			// 
			this.trackingPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.trackingPanel.Function = null;
			this.trackingPanel.Location = new System.Drawing.Point(6, 19);
			this.trackingPanel.Name = "trackingPanel";
			this.trackingPanel.Size = new System.Drawing.Size(324, 420);
			this.trackingPanel.TabIndex = 7;
			// 
			// trackingParameterGroup
			// 
			this.trackingParameterGroup.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.trackingParameterGroup.Controls.Add(this.trackingPanel);
			this.trackingParameterGroup.Location = new System.Drawing.Point(3, 50);
			this.trackingParameterGroup.Name = "trackingParameterGroup";
			this.trackingParameterGroup.Size = new System.Drawing.Size(336, 445);
			this.trackingParameterGroup.TabIndex = 11;
			this.trackingParameterGroup.TabStop = false;
			this.trackingParameterGroup.Text = "trackingParameterGroup";
			// 
			// trackingControl
			// 
			this.trackingControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.trackingControl.FunctionPanel = this.trackingPanel;
			this.trackingControl.Location = new System.Drawing.Point(6, 13);
			this.trackingControl.Margin = new System.Windows.Forms.Padding(0);
			this.trackingControl.Name = "trackingControl";
			this.trackingControl.SessionController = null;
			this.trackingControl.Size = new System.Drawing.Size(325, 23);
			this.trackingControl.TabIndex = 6;
			this.trackingControl.UiController = null;
			// 
			// trackingControlGroup
			// 
			this.trackingControlGroup.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.trackingControlGroup.Controls.Add(this.trackingControl);
			this.trackingControlGroup.Location = new System.Drawing.Point(3, 3);
			this.trackingControlGroup.Margin = new System.Windows.Forms.Padding(0);
			this.trackingControlGroup.Name = "trackingControlGroup";
			this.trackingControlGroup.Padding = new System.Windows.Forms.Padding(0);
			this.trackingControlGroup.Size = new System.Drawing.Size(336, 44);
			this.trackingControlGroup.TabIndex = 10;
			this.trackingControlGroup.TabStop = false;
			this.trackingControlGroup.Text = "trackingControlGroup";
			// 
			// TrackingForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(342, 100);
			this.ClientSize = new System.Drawing.Size(342, 498);
			this.Controls.Add(this.trackingParameterGroup);
			this.Controls.Add(this.trackingControlGroup);
			this.HideOnClose = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "TrackingForm";
			this.SessionUserControl = this.trackingControl;
			this.SetsSelectedFunction = true;
			this.Text = "TrackingForm";
			this.trackingParameterGroup.ResumeLayout(false);
			this.trackingControlGroup.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
