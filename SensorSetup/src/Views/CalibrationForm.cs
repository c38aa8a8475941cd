/*
 * Hosts a dockable calibration view: a function selector sits in a top group box and is wired to a
 * parameter panel in a larger group below it. On activation the form refreshes its session
 * controller. It then makes the panel's function the session's selected function, or clears the
 * selection when there is no connected sensor or active program.
 */
using WeifenLuo.WinFormsUI.Docking;

using Sensor.Properties;
using Sensor.Model;

namespace Sensor.Forms.Views
{
    /// <summary>
    /// This panel class shows a user control for selecting and testing
    /// functions.
    /// </summary>

    public class CalibrationForm : SensorDockContent
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Function selector; the designer links it to calibrationPanel and hands it to the base
        /// class as SessionUserControl.
        /// </summary>
        private CalibrationControl calibrationControl;
        private System.Windows.Forms.GroupBox trackingParameterGroup;
        public Sensor.Forms.FunctionPanel calibrationPanel;
        private System.Windows.Forms.GroupBox trackingControlGroup;

        public CalibrationForm()
        {
            // This call is required by the Designer.
            InitializeComponent();

            // These resource strings must be set after InitializeComponent, which would otherwise
            // overwrite them with its placeholder texts.
            Text = Resources.WTCalibrationForm;
            TabText = Resources.WTCalibrationForm;
            trackingControlGroup.Text = Resources.GTFunctionType;
            trackingParameterGroup.Text = Resources.GTParameters;
        }

        // Acivation event from DockContent, called when this form is visible.
        // This method is invoked when user selects this form.

        public override void DockContent_Activated()
        {
            // Set session controller and show panel

            SetSessionController();

            if (calibrationControl.SessionController != null)
            {
                // The panel's function is selected only when both the sensor and its active
                // program exist. Otherwise the selection is set to null rather than left as it
                // was.
                if (calibrationControl.SessionController.ConnectedSensor != null &&
                    calibrationControl.SessionController.ConnectedSensor.ActiveProgram != null)
                {
                    calibrationControl.SessionController.SelectedFunction = calibrationPanel.Function;
                }
                else
                {
                    calibrationControl.SessionController.SelectedFunction = null;
                }
            }

            // Store last selected form

            UiController.CurrentDockPanel = this;
        }

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose, when disposing is true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalibrationForm));
            this.trackingParameterGroup = new System.Windows.Forms.GroupBox();
            this.calibrationPanel = new Sensor.Forms.FunctionPanel();
            this.trackingControlGroup = new System.Windows.Forms.GroupBox();
            this.calibrationControl = new Sensor.Forms.CalibrationControl();
            this.trackingParameterGroup.SuspendLayout();
            this.trackingControlGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // trackingParameterGroup
            // 
            this.trackingParameterGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trackingParameterGroup.Controls.Add(this.calibrationPanel);
            this.trackingParameterGroup.Location = new System.Drawing.Point(3, 50);
            this.trackingParameterGroup.Name = "trackingParameterGroup";
            this.trackingParameterGroup.Size = new System.Drawing.Size(336, 445);
            this.trackingParameterGroup.TabIndex = 11;
            this.trackingParameterGroup.TabStop = false;
            this.trackingParameterGroup.Text = "Parameters";
            // 
            // calibrationPanel
            // 
            this.calibrationPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.calibrationPanel.Function = null;
            this.calibrationPanel.Location = new System.Drawing.Point(6, 19);
            this.calibrationPanel.Name = "calibrationPanel";
            this.calibrationPanel.Size = new System.Drawing.Size(324, 420);
            this.calibrationPanel.TabIndex = 7;
            // 
            // trackingControlGroup
            // 
            this.trackingControlGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trackingControlGroup.Controls.Add(this.calibrationControl);
            this.trackingControlGroup.Location = new System.Drawing.Point(3, 3);
            this.trackingControlGroup.Margin = new System.Windows.Forms.Padding(0);
            this.trackingControlGroup.Name = "trackingControlGroup";
            this.trackingControlGroup.Padding = new System.Windows.Forms.Padding(0);
            this.trackingControlGroup.Size = new System.Drawing.Size(336, 44);
            this.trackingControlGroup.TabIndex = 10;
            this.trackingControlGroup.TabStop = false;
            this.trackingControlGroup.Text = "Function";
            // 
            // calibrationControl
            // 
            this.calibrationControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.calibrationControl.FunctionPanel = this.calibrationPanel;
            this.calibrationControl.Location = new System.Drawing.Point(6, 13);
            this.calibrationControl.Name = "calibrationControl";
            this.calibrationControl.SessionController = null;
            this.calibrationControl.Size = new System.Drawing.Size(325, 23);
            this.calibrationControl.TabIndex = 0;
            this.calibrationControl.UiController = null;
            // 
            // CalibrationForm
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
            this.Name = "CalibrationForm";
            this.SessionUserControl = this.calibrationControl;
            this.SetsSelectedFunction = true;
            this.Text = "CalibrationForm";
            this.trackingParameterGroup.ResumeLayout(false);
            this.trackingControlGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
