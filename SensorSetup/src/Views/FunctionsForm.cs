using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;

using Sensor.Properties;
using Sensor.Session;
using Sensor.Model;

namespace Sensor.Forms.Views
{
    /// <summary>
    /// This panel class shows two user controls. The function list
    /// editor will be placed at the top, and below in the second
    /// one the function panel will be shown, dependency of the
    /// currently selected function.
    /// </summary>

    public class FunctionsForm : SensorDockContent
    {
        private WeifenLuo.WinFormsUI.Docking.DockContent trackingForm;
        private System.ComponentModel.IContainer components = null;
        public Sensor.Forms.FunctionListEditor functionListEditor;
        private System.Windows.Forms.SplitContainer splitContainer;
        public Sensor.Forms.FunctionPanel functionPanel;

        public FunctionsForm()
        {
            // This call is required by the Designer.
            InitializeComponent();

            Text = Resources.WTFunctionsForm;
            TabText = Resources.WTFunctionsForm;
        }

        // Form of the tracking panel

        public WeifenLuo.WinFormsUI.Docking.DockContent TrackingForm
        {
            get { return trackingForm; }
            set { trackingForm = value; }
        }

        // Acivation event from DockContent, called when this form is visible.
        // This method is invoked when user selects this form.

        public override void DockContent_Activated()
        {
            // Without a session controller nothing is set, not even the current dock panel.
            if (SessionController == null)
            {
                return;
            }

            // Store last selected form

            UiController.CurrentDockPanel = this;

            // Special case: show dialog for the tracking function at any program
            // when it was created newly and does NOT have been teached.

            if (SessionController.IsOnline &&
                SessionController.ConnectedSensor.ActiveProgram.HasTrackingFunction &&
                SessionController.ConnectedSensor.ActiveProgram.TrackingFunction.TeachWithoutTest)
            {
                // Do this always only once

                SessionController.ConnectedSensor.ActiveProgram.TrackingFunction.TeachWithoutTest = false;

                // Ask for starting a test on this function

                DialogResult result;

                // Yes is the default button, so Enter starts the test cycle.
                result = System.Windows.Forms.MessageBox.Show(
                    Resources.TeachHint,
                    Resources.InfoBoxTitle,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1);

                if (result == DialogResult.Yes)
                {
                    // Start a test on the tracking function of the current program on the device

                    SessionTrace.Source.TraceInformation("Starting Test.");
                    // The handler is attached after the cycle is started; a cycle that completes
                    // synchronously inside StartTestCycle would not reach it.
                    SessionController.ConnectedSensor.ActiveProgram.TrackingFunction.StartTestCycle();
                    // The handler removes itself on the first completion, so each accepted test
                    // subscribes exactly once.
                    SessionController.ConnectedSensor.ActiveProgram.TrackingFunction.CycleCompleted += new FunctionEventHandler(TrackingFunction_CycleCompleted);
                }
                else
                {
                    // Continue normal activation

                    if (trackingForm != null)
                    {
                        trackingForm.Activate();
                    }
                }
            }
            else
            {
                // Goto normal activation if a sensor is not connected or
                // the active program has finally been teached.

                // Prevent unnecessary revalidations:
                // In case the tracking function is in a test cycle, it will be revalidated
                // to show camera images from the device. During that "render mode" it
                // must not be nulled.

                if (SessionController.IsOnline &&
                    SessionController.ConnectedSensor.ActiveProgram.HasTrackingFunction &&
                    SessionController.ConnectedSensor.ActiveProgram.TrackingFunction.InCycle)
                {
                    return;
                }

                // Set session controller but don't show panel

                SetSessionController();

                // Select current live mode teach parameter set in
                // the online, offline or simulation mode.

                if (functionListEditor.SessionController != null)
                {
                    // Publishes the editor's selection so other panels follow the function chosen
                    // in the list.
                    functionListEditor.SessionController.SelectedFunction = functionListEditor.Selection;
                }
            }
        }

        // Special case: a test cycle was requested for the tracking function
        // at the opened new camera. We have to wait for announcement of the
        // result.

        private void TrackingFunction_CycleCompleted(object sender, FunctionEventArgs args)
        {
            // Removing with a new delegate works because delegate equality compares target and
            // method.
            SessionController.ConnectedSensor.ActiveProgram.TrackingFunction.
                CycleCompleted -= new FunctionEventHandler(TrackingFunction_CycleCompleted);

            // Goto normal activation

            // Set session controller but don't show panel

            SetSessionController();

            // Select current live mode teach parameter set in
            // the online, offline or simulation mode.

            if (functionListEditor.SessionController != null)
            {
                // Checks the editor's controller but assigns through this form's controller, which
                // SetSessionController has just set.
                SessionController.SelectedFunction = functionListEditor.Selection;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FunctionsForm));
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.functionListEditor = new Sensor.Forms.FunctionListEditor();
            this.functionPanel = new Sensor.Forms.FunctionPanel();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.functionListEditor);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.functionPanel);
            this.splitContainer.Size = new System.Drawing.Size(344, 512);
            this.splitContainer.SplitterDistance = 150;
            this.splitContainer.TabIndex = 3;
            // 
            // functionListEditor
            // 
            this.functionListEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.functionListEditor.FunctionPanel = this.functionPanel;
            this.functionListEditor.Location = new System.Drawing.Point(0, 0);
            this.functionListEditor.Margin = new System.Windows.Forms.Padding(0);
            this.functionListEditor.Name = "functionListEditor";
            this.functionListEditor.Selection = null;
            this.functionListEditor.SessionController = null;
            this.functionListEditor.Size = new System.Drawing.Size(340, 146);
            this.functionListEditor.TabIndex = 1;
            this.functionListEditor.UiController = null;
            // 
            // functionPanel
            // 
            this.functionPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.functionPanel.Function = null;
            this.functionPanel.Location = new System.Drawing.Point(0, 0);
            this.functionPanel.Name = "functionPanel";
            this.functionPanel.Size = new System.Drawing.Size(340, 354);
            this.functionPanel.TabIndex = 1;
            // 
            // FunctionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(342, 250);
            this.ClientSize = new System.Drawing.Size(344, 512);
            this.Controls.Add(this.splitContainer);
            this.HideOnClose = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FunctionsForm";
            this.SessionUserControl = this.functionListEditor;
            this.SetsSelectedFunction = true;
            this.Text = "FunctionsForm";
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
