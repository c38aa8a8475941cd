/*
 * Dock window wrapping a batch test control, registered as the SessionUserControl so the base
 * class forwards the session and UI controllers to it.
 */
using Sensor.Session;

namespace Sensor.Forms.Views
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class BatchTestForm : SensorDockContent
    {
        private IContainer components;
        public BatchTestControl batchTestControl;

        public BatchTestForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Keeps the scroll area at least as large as the control, so a control bigger than the
        /// window gets scrollbars.
        /// </summary>
        private void batchTestControl_SizeChanged(object sender, EventArgs e)
        {
            base.AutoScrollMinSize = this.batchTestControl.Size;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(BatchTestForm));
            this.batchTestControl = new BatchTestControl();
            base.SuspendLayout();
            manager.ApplyResources(this.batchTestControl, "batchTestControl");
            this.batchTestControl.Name = "batchTestControl";
            this.batchTestControl.ResultControl = null;
            this.batchTestControl.SessionController = null;
            this.batchTestControl.UiController = null;
            this.batchTestControl.SizeChanged += new EventHandler(this.batchTestControl_SizeChanged);
            manager.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ControlBox = false;
            base.Controls.Add(this.batchTestControl);
            base.HideOnClose = true;
            base.Name = "BatchTestForm";
            this.SessionUserControl = this.batchTestControl;
            base.ShowIcon = false;
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
