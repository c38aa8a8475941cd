/*
 * Shows a choice between image and world coordinates for process communication over CANopen, bound
 * to a SensorGlobal. The constructor that takes a sensor stores it and copies its current
 * coordinate system into the two radio buttons. Commit writes the selected coordinate system back
 * and then calls the sensor's own Commit. The parameterless constructor leaves the sensor null and
 * disables the control, so updateFromData and Commit then do nothing.
 */
using System.Windows.Forms;
using Sensor.Model;

namespace Sensor.Forms.ProcessCommunication
{
    public class ProtocolCANopenControl : ProtocolControl
    {
        private System.ComponentModel.IContainer components;
        private SensorGlobal sensor;
        private GroupBox CoordinateSystemGroupBox;
        private RadioButton WorldRadioButton;
        private RadioButton ImageRadioButton;

        public override string ProtocolName
        {
            get { return Properties.Resources.ProtocolCANopen; }
        }

        public override SensorGlobal.ProtocolTypes ProtocolType
        {
            get { return SensorGlobal.ProtocolTypes.CANOpen; }
        }

        public ProtocolCANopenControl()
        {
            InitializeComponent();
            // With no sensor to read or write, the control is disabled.
            this.Enabled = false;
        }

        public ProtocolCANopenControl(SensorGlobal sensor)
        {
            InitializeComponent();

            this.sensor = sensor;

            updateFromData();
        }

        private void updateFromData()
        {
            if (sensor == null)
            {
                return;
            }

            // A coordinate system other than Image or World leaves both buttons unchecked.
            ImageRadioButton.Checked =
                sensor.ProcessCommunicationCoordinateSystem == SensorGlobal.CoordinateSystem.Image;
            WorldRadioButton.Checked =
                sensor.ProcessCommunicationCoordinateSystem == SensorGlobal.CoordinateSystem.World;
        }

        public override bool Commit()
        {
            if (sensor == null)
            {
                return false;
            }

            // Any state other than Image checked, including neither button checked, is saved as
            // World.
            if (ImageRadioButton.Checked)
            {
                sensor.ProcessCommunicationCoordinateSystem = SensorGlobal.CoordinateSystem.Image;
            }
            else
            {
                sensor.ProcessCommunicationCoordinateSystem = SensorGlobal.CoordinateSystem.World;
            }

            sensor.Commit();
            // Returns false here as on the null path, so the result does not show whether the
            // sensor was committed.
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProtocolCANopenControl));
            this.CoordinateSystemGroupBox = new System.Windows.Forms.GroupBox();
            this.WorldRadioButton = new System.Windows.Forms.RadioButton();
            this.ImageRadioButton = new System.Windows.Forms.RadioButton();
            this.CoordinateSystemGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // CoordinateSystemGroupBox
            // 
            this.CoordinateSystemGroupBox.Controls.Add(this.WorldRadioButton);
            this.CoordinateSystemGroupBox.Controls.Add(this.ImageRadioButton);
            resources.ApplyResources(this.CoordinateSystemGroupBox, "CoordinateSystemGroupBox");
            this.CoordinateSystemGroupBox.Name = "CoordinateSystemGroupBox";
            this.CoordinateSystemGroupBox.TabStop = false;
            // 
            // WorldRadioButton
            // 
            resources.ApplyResources(this.WorldRadioButton, "WorldRadioButton");
            this.WorldRadioButton.Name = "WorldRadioButton";
            this.WorldRadioButton.TabStop = true;
            this.WorldRadioButton.UseVisualStyleBackColor = true;
            // 
            // ImageRadioButton
            // 
            resources.ApplyResources(this.ImageRadioButton, "ImageRadioButton");
            this.ImageRadioButton.Name = "ImageRadioButton";
            this.ImageRadioButton.TabStop = true;
            this.ImageRadioButton.UseVisualStyleBackColor = true;
            // 
            // ProtocolCANopenControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CoordinateSystemGroupBox);
            this.Name = "ProtocolCANopenControl";
            this.CoordinateSystemGroupBox.ResumeLayout(false);
            this.CoordinateSystemGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
