/*
 * Dockable monitoring view that pairs a sensor information display with a control for the programs
 * on the device. The command controller property passes straight through to the program control.
 * The session controller override gives the information display the form's controller only while
 * the form's dock state is neither Hidden nor Unknown.
 */
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;

using Foundation;
using Foundation.IO;

using Sensor.IO;
using Sensor.Properties;
using Sensor.Session;
using Sensor.Model;

namespace Sensor.Forms.Views
{
    /// <summary>
    /// This panel class shows a disaply for sensor and programs on the device.
    /// </summary>

    public class MonitoringForm : SensorDockContent
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Program control; it is the SessionUserControl passed to the base class, whereas
        /// sensorInfoView is wired only by the override below.
        /// </summary>
        private Sensor.Forms.MonitoringControl monitoringControl;
        private System.Windows.Forms.GroupBox programsGroupBox;
        private SensorInfoView sensorInfoView;
        private System.Windows.Forms.GroupBox cameraInfoGroup;

        public MonitoringForm()
        {
            // This call is required by the Designer.
            InitializeComponent();

            Text = Resources.WTMonitoringForm;
            TabText = Resources.WTMonitoringForm;
            cameraInfoGroup.Text = Resources.GTGeneralInformation;
            // Group titles come from resources and replace the placeholders set by
            // InitializeComponent.
            programsGroupBox.Text = Resources.GTProgramsOnDevice;
        }

        // Command controller for sending commands to the sensor.
        // Property is used by console to establish a communication
        // connection and it is needed by this monitor panel for the to
        // query the list of programs and also to send commands.

        public CommandController CommandController
        {
            // No field of its own: reading or setting the property on the form reads or sets it on
            // monitoringControl.
            get { return monitoringControl.CommandController; }
            set { monitoringControl.CommandController = value; }
        }

        // Duplicated call from a panel base class. Set target of controller.

        protected override void SetSessionController()
        {
            base.SetSessionController();

            // For bugfree redirection

            if (DockState == DockState.Hidden ||
                DockState == DockState.Unknown)
            {
                // Hidden or Unknown detaches the info view by giving it null. Any other state,
                // such as docked or floating, gives it the form's current controller.
                sensorInfoView.SessionController = null;
            }
            else
            {
                sensorInfoView.SessionController = SessionController;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MonitoringForm));
            this.cameraInfoGroup = new System.Windows.Forms.GroupBox();
            this.sensorInfoView = new Sensor.Forms.SensorInfoView();
            this.monitoringControl = new Sensor.Forms.MonitoringControl();
            this.programsGroupBox = new System.Windows.Forms.GroupBox();
            this.cameraInfoGroup.SuspendLayout();
            this.programsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // cameraInfoGroup
            // 
            this.cameraInfoGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cameraInfoGroup.Controls.Add(this.sensorInfoView);
            this.cameraInfoGroup.Location = new System.Drawing.Point(3, 3);
            this.cameraInfoGroup.Name = "cameraInfoGroup";
            this.cameraInfoGroup.Size = new System.Drawing.Size(342, 190);
            this.cameraInfoGroup.TabIndex = 7;
            this.cameraInfoGroup.TabStop = false;
            this.cameraInfoGroup.Text = "cameraInfoGroup";
            // 
            // sensorInfoView
            // 
            this.sensorInfoView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sensorInfoView.BackColor = System.Drawing.SystemColors.Control;
            this.sensorInfoView.Location = new System.Drawing.Point(6, 19);
            this.sensorInfoView.Name = "sensorInfoView";
            this.sensorInfoView.SessionController = null;
            this.sensorInfoView.Size = new System.Drawing.Size(330, 165);
            this.sensorInfoView.TabIndex = 4;
            this.sensorInfoView.TabStop = false;
            // 
            // monitoringControl
            // 
            this.monitoringControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.monitoringControl.CommandController = null;
            this.monitoringControl.Location = new System.Drawing.Point(6, 15);
            this.monitoringControl.Margin = new System.Windows.Forms.Padding(0);
            this.monitoringControl.MinimumSize = new System.Drawing.Size(330, 200);
            this.monitoringControl.Name = "monitoringControl";
            this.monitoringControl.SessionController = null;
            this.monitoringControl.Size = new System.Drawing.Size(330, 200);
            this.monitoringControl.TabIndex = 6;
            this.monitoringControl.UiController = null;
            // 
            // programsGroupBox
            // 
            this.programsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.programsGroupBox.Controls.Add(this.monitoringControl);
            this.programsGroupBox.Location = new System.Drawing.Point(3, 196);
            this.programsGroupBox.Margin = new System.Windows.Forms.Padding(0);
            this.programsGroupBox.Name = "programsGroupBox";
            this.programsGroupBox.Size = new System.Drawing.Size(342, 221);
            this.programsGroupBox.TabIndex = 8;
            this.programsGroupBox.TabStop = false;
            this.programsGroupBox.Text = "programsGroupBox";
            // 
            // MonitoringForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(348, 418);
            this.ClientSize = new System.Drawing.Size(348, 418);
            this.Controls.Add(this.programsGroupBox);
            this.Controls.Add(this.cameraInfoGroup);
            this.HideOnClose = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MonitoringForm";
            this.SessionUserControl = this.monitoringControl;
            this.Text = "MonitoringForm";
            this.cameraInfoGroup.ResumeLayout(false);
            this.programsGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
