/*
 * Dockable view that fills its client area with a single input/output parameter control. The
 * designer creates that control disabled and passes it to the base class as the session control.
 */
using WeifenLuo.WinFormsUI.Docking;

using Sensor.Properties;

namespace Sensor.Forms.Views
{
    /// <summary>
    /// This control provides parameter fileds for device digital inputs
    /// and outputs.
    /// </summary>

    public class IOForm : SensorDockContent
    {
        private System.ComponentModel.IContainer components = null;
        public InputOutputControl inputOutputControl;

        public IOForm()
        {
            // This call is required by the Designer.
            InitializeComponent();

            // The window caption and the dock tab both use the same resource string.
            Text = Resources.WTOutputForm;
            TabText = Resources.WTOutputForm;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IOForm));
            this.inputOutputControl = new Sensor.Forms.InputOutputControl();
            this.SuspendLayout();
            // 
            // inputOutputControl
            // 
            this.inputOutputControl.AutoScroll = true;
            this.inputOutputControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inputOutputControl.Enabled = false;
            this.inputOutputControl.Location = new System.Drawing.Point(0, 0);
            this.inputOutputControl.Name = "inputOutputControl";
            this.inputOutputControl.SessionController = null;
            this.inputOutputControl.Size = new System.Drawing.Size(364, 500);
            this.inputOutputControl.TabIndex = 2;
            this.inputOutputControl.UiController = null;
            // 
            // IOForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(358, 380);
            this.ClientSize = new System.Drawing.Size(364, 500);
            this.Controls.Add(this.inputOutputControl);
            this.HideOnClose = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "IOForm";
            this.SessionUserControl = this.inputOutputControl;
            this.Text = "IOForm";
            this.ResumeLayout(false);

        }
        #endregion

    }
}
