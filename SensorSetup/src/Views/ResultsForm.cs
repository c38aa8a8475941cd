/*
 * Dock window around a result control that, unlike the base class, hands the session controller
 * over in every dock state. Hiding the window turns the control's ShowResults off instead. Both
 * activation and dock-state changes re-evaluate that flag rather than reapplying the controller.
 */
using System.ComponentModel;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Sensor.Forms.Views
{
    public class ResultsForm : SensorDockContent
    {
        private IContainer components;
        public ResultControl resultControl;

        public ResultsForm()
        {
            this.InitializeComponent();
        }

        public override void DockContent_Activated()
        {
            setShowResults();
        }

        protected override void DockContent_DockStateChanged()
        {
            setShowResults();
        }

        /// <summary>
        /// Unknown or Hidden means the window isn't shown, so result display stops; any other dock
        /// state turns it back on.
        /// </summary>
        private void setShowResults()
        {
            if (base.DockState == DockState.Unknown || base.DockState == DockState.Hidden)
            {
                this.resultControl.ShowResults = false;
            }
            else
            {
                this.resultControl.ShowResults = true;
            }
        }

        /// <summary>
        /// Replaces the base dock-state rule, so the result control keeps its session controller
        /// while hidden.
        /// </summary>
        protected override void SetSessionController()
        {
            this.resultControl.SessionController = SessionController;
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
            ComponentResourceManager manager = new ComponentResourceManager(typeof(ResultsForm));
            this.resultControl = new ResultControl();
            base.SuspendLayout();
            manager.ApplyResources(this.resultControl, "resultControl");
            this.resultControl.BackColor = System.Drawing.SystemColors.Window;
            this.resultControl.BatchTestResult = -1;
            this.resultControl.BorderStyle = BorderStyle.Fixed3D;
            this.resultControl.MaxImages = 20;
            this.resultControl.MaxResults = 50;
            this.resultControl.Name = "resultControl";
            this.resultControl.SessionController = null;
            this.resultControl.ShowResults = true;
            this.resultControl.UiController = null;
            this.resultControl.ViewControl = null;
            this.resultControl.Workdir = null;
            manager.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ControlBox = false;
            base.Controls.Add(this.resultControl);
            base.HideOnClose = true;
            base.Name = "ResultsForm";
            this.SessionUserControl = this.resultControl;
            base.ResumeLayout(false);
        }
    }
}
