/*
 * A user control that edits the shutter time and lighting settings of the program for the current
 * view, and mirrors each change onto the connected sensor. Base-class hooks drive it. Connecting
 * sets the shutter range from the sensor. ActiveProgramChanged loads the calibration or active
 * program into the shared program field and copies its values into the editors. UpdateControls
 * enables parts of the control by user level. Each editor handler writes to the program and
 * commits, then writes to the sensor and commits, each only when the value differs. Lighting
 * output checkboxes are rebuilt from the sensor's masks whenever its outputs change.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Sensor.Core;
using Sensor.Model;
using Sensor.Properties;

namespace Sensor.Forms
{
    public class CameraControl : SessionUserControl
    {
        /// <summary>
        /// Raised by AutoAdjustShutter after the auto-adjusted image has been captured and the
        /// sensor updated.
        /// </summary>
        public event EventHandler Captured;

        /// <summary>
        /// Program being edited: the sensor's calibration program in the Calibration view,
        /// otherwise its active program. It stays null until ActiveProgramChanged finds one, and
        /// the guarded handlers then return early.
        /// </summary>
        Program program;

        #region Constructor

        public CameraControl()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // The label shows the same tooltip text as the output panel; generated checkboxes copy
            // it the same way.
            toolTip.SetToolTip(lightingLabel, toolTip.GetToolTip(lightingFlowLayoutPanel));
        }

        #endregion Constructor

        #region Control Methods
        protected override void SensorConnected()
        {
            // Paired with the unsubscribe in SensorDisconnecting, so each connection adds exactly
            // one handler.
            SessionController.ConnectedSensor.LightingOutputChanged += ConnectedSensor_LightingOutputChanged;

            shutterEditor.Minimum = SessionController.ConnectedSensor.ShutterMinimum;
            shutterEditor.Maximum = SessionController.ConnectedSensor.ShutterMaximum;
            // With a maximum of 50000 this gives a tick every 2000, about 25 ticks across the
            // range.
            shutterEditor.TickFrequency = SessionController.ConnectedSensor.ShutterMaximum / 25;
            // When minimum equals maximum the shutter has a single possible value, so neither
            // manual nor automatic adjustment is offered.
            shutterEditor.Enabled = !(SessionController.ConnectedSensor.ShutterMinimum == SessionController.ConnectedSensor.ShutterMaximum);
            autoShutterButton.Enabled = !(SessionController.ConnectedSensor.ShutterMinimum == SessionController.ConnectedSensor.ShutterMaximum);
            shutterEditor.SmallChange = SessionController.ConnectedSensor.ShutterStepping;
        }

        protected override void SensorDisconnecting()
        {
            SessionController.ConnectedSensor.LightingOutputChanged -= ConnectedSensor_LightingOutputChanged;
        }

        protected override void SensorDisconnected()
        {
            // Minimum is reset before Value so that 0 is inside the range when Value is assigned;
            // these are the designer defaults.
            shutterEditor.Minimum = 0;
            shutterEditor.Value = 0;
            shutterEditor.Maximum = 50000;
            shutterEditor.TickFrequency = 2000;

            // Index -1 clears the choice; SetLightingMode returns through its default case for it,
            // so nothing is written.
            lightingModeList.SelectedIndex = -1;

            // Removes the generated checkboxes and, with no sensor attached, hides the output
            // panel.
            UpdateLightingOutputs();
        }

        protected override void CurrentUserLevelChanged()
        {
            UpdateControls();
        }

        protected override void LiveVideoStarted()
        {
            UpdateControls();
        }

        protected override void LiveVideoStopped()
        {
            UpdateControls();
        }

        protected override void CurrentViewChanged()
        {
            // Switching to or from the Calibration view changes which program is edited, so it is
            // reloaded while online.
            if (SessionController != null && SessionController.IsOnline)
                ActiveProgramChanged();
        }

        private void ConnectedSensor_LightingOutputChanged(object sender, EventArgs e)
        {
            UpdateLightingOutputs();
        }

        protected override void ActiveProgramChanged()
        {
            if (UiController.CurrentViewType == ViewType.Calibration)
                program = SessionController.ConnectedSensor.CalibrationProgram;
            else
                program = SessionController.ConnectedSensor.ActiveProgram;

            if (program != null)
            {
                shutterEditor.Value = program.Shutter;
                // The enum value is used as the list index, matching SetLightingMode's mapping of
                // 0 Manual, 1 Strobe, 2 Live. Setting these editors can fire their change
                // handlers, which write back only when the program or sensor differs.
                lightingModeList.SelectedIndex = (int)program.LightingMode;

                // Rebuilt so each checkbox's check state reflects the newly loaded program's mask.
                UpdateLightingOutputs();
            }

            UpdateControls();
        }

        /// <summary>
        /// Each checkbox's Tag holds its single output bit. For example, with a mask of 0b0101,
        /// unchecking the box tagged 4 gives 0b0001.
        /// </summary>
        private void lightingOutputsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            int newMask = program.ActiveLightingMask;
            int value = (int)checkBox.Tag;

            if (checkBox.Checked)
                newMask |= value;
            else
                newMask &= ~value;

            if (newMask != program.ActiveLightingMask)
            {
                program.ActiveLightingMask = newMask;
                program.Commit();
            }

            // The sensor's own mask is compared separately because it can differ from the
            // program's even when the program was unchanged.
            if (newMask != SessionController.ConnectedSensor.ActiveLightingMask)
            { 
                SessionController.ConnectedSensor.ActiveLightingMask = newMask;
                SessionController.ConnectedSensor.Commit();
            }
        }

        protected virtual void shutterEditor_ValueChanged(object sender, EventArgs e)
        {
            if (SessionController == null || SessionController.ConnectedSensor == null || program == null)
                return;

            // Failures while writing the shutter are swallowed; the slider keeps the value the
            // user chose.
            try
            {
                if (program.Shutter != shutterEditor.Value)
                {
                    program.Shutter = shutterEditor.Value;
                    program.Commit();
                }

                if (SessionController.ConnectedSensor.Shutter != shutterEditor.Value)
                {
                    SessionController.ConnectedSensor.Shutter = shutterEditor.Value;
                    SessionController.ConnectedSensor.Commit();
                }
            }
            catch
            { 
            }
        }

        protected virtual void AutoAdjustShutter(object sender, EventArgs e)
        {
            if (SessionController == null || SessionController.ConnectedSensor == null || program == null)
                return;

            // The whole window is disabled while the blocking adjust-and-capture runs; finally
            // re-enables it even if a step throws.
            TopLevelControl.Enabled = false;

            try
            {
                program.AutoShutter();
                // Copying the result to the slider fires ValueChanged. That handler finds the
                // program already matching and only updates the sensor if it differs.
                shutterEditor.Value = program.Shutter;
                SessionController.ConnectedSensor.CaptureImage();
                SessionController.ConnectedSensor.Update();

                OnCaptured(EventArgs.Empty);
            }
            finally
            {
                TopLevelControl.Enabled = true;
            }
        }

        protected virtual void UpdateControls()
        {
            // Because && binds tighter than ||, the calibration rule only applies to the
            // calibration program. That program stays disabled unless calibration is allowed and
            // the user is at Root level.
            if (SessionController == null || SessionController.ConnectedSensor == null || program == null || program.Key == SensorGlobal.CalibrationProgramKey &&
                (!SessionController.ConnectedSensor.CalibrationAllowed ||
                SessionController.ConnectedSensor.CurrentUserLevel < (int)UserEntry.UserLevelType.Root))
            {
                Enabled = false;
                return;
            }

            Enabled = true;

            // ProcessEdit level unlocks the shutter; the lighting settings need the higher Root
            // level.
            bool enabled = SessionController.ConnectedSensor.CurrentUserLevel >= (int)UserEntry.UserLevelType.ProcessEdit;

            bool lightingEnabled = SessionController.ConnectedSensor.CurrentUserLevel >= (int)UserEntry.UserLevelType.Root;

            shutterEditor.Enabled = enabled;
            shutterLabel.Enabled = enabled;
            // Auto shutter captures an image itself, so it is unavailable while live video runs.
            autoShutterButton.Enabled = !LiveVideoEnabled && enabled;

            lightingModeList.Enabled = lightingEnabled;
            lightingModeLabel.Enabled = lightingEnabled;
            lightingFlowLayoutPanel.Enabled = lightingEnabled;
        }

        private void UpdateLightingOutputs()
        {
            // Walks backwards because RemoveAt shifts later indices. Only checkboxes are removed,
            // so lightingLabel stays; each one is unhooked first.
            for (int i = lightingFlowLayoutPanel.Controls.Count - 1; i >= 0; i--)
            {
                if (lightingFlowLayoutPanel.Controls[i] is CheckBox)
                {
                    (lightingFlowLayoutPanel.Controls[i] as CheckBox).CheckedChanged -= lightingOutputsCheckBox_CheckedChanged;
                    toolTip.SetToolTip(lightingFlowLayoutPanel.Controls[i], string.Empty);
                    lightingFlowLayoutPanel.Controls.RemoveAt(i);
                }
            }

            if (SessionController == null || SessionController.ConnectedSensor == null)
            {
                lightingFlowLayoutPanel.Visible = false;
                return;
            }

            // Only outputs set in both masks get a checkbox. For example, 0b0111 & 0b0101 = 0b0101
            // shows the outputs for bits 1 and 4.
            int visibleOutputs = SessionController.ConnectedSensor.LightingOutputMask & SessionController.ConnectedSensor.SupportedLightingOutputMask;
            bool enabled = visibleOutputs > 0;

            lightingFlowLayoutPanel.Visible = enabled;

            if (enabled)
            {
                // The lighting interface bit gets its own checkbox, added ahead of the numbered
                // outputs.
                if ((visibleOutputs & SensorGlobal.LightingOutputBitValue) > 0)
                {
                    CheckBox lightingInterfaceCheckBox = new CheckBox();
                    lightingInterfaceCheckBox.Tag = SensorGlobal.LightingOutputBitValue;
                    lightingInterfaceCheckBox.Text = Resources.LightingInterface;
                    lightingInterfaceCheckBox.Margin = new Padding(15, 0, 0, 0);
                    lightingInterfaceCheckBox.Checked = ((program.ActiveLightingMask & SensorGlobal.LightingOutputBitValue) > 0);
                    lightingInterfaceCheckBox.AutoSize = true;
                    lightingInterfaceCheckBox.CheckedChanged += lightingOutputsCheckBox_CheckedChanged;
                    toolTip.SetToolTip(lightingInterfaceCheckBox, toolTip.GetToolTip(lightingFlowLayoutPanel));
                    lightingFlowLayoutPanel.Controls.Add(lightingInterfaceCheckBox);
                }

                // One candidate bit per digital output: output i maps to bit 1 << i, so output 2
                // is bit 4.
                for (int i = 0; i < SessionController.ConnectedSensor.DigitalOutputCount; i++)
                {
                    int bitValue = 1 << i;

                    if ((visibleOutputs & bitValue) > 0)
                    {
                        CheckBox lightingOutputCheckBox = new CheckBox();
                        lightingOutputCheckBox.Tag = bitValue;

                        // Sensor types whose name contains this text number their outputs from 0;
                        // all others from 1. So the first output, i = 0, is labelled with 0 or
                        // with 1.
                        if (SessionController.ConnectedSensor.TypeName.Contains("metimus"))
                            lightingOutputCheckBox.Text = string.Format(Resources.OutNameFormat2, i);
                        else
                            lightingOutputCheckBox.Text = string.Format(Resources.OutNameFormat2, (i + 1));

                        lightingOutputCheckBox.Margin = new Padding(15, 0, 0, 0);
                        lightingOutputCheckBox.Checked = ((program.ActiveLightingMask & bitValue) > 0);
                        lightingOutputCheckBox.AutoSize = true;
                        lightingOutputCheckBox.CheckedChanged += lightingOutputsCheckBox_CheckedChanged;
                        toolTip.SetToolTip(lightingOutputCheckBox, toolTip.GetToolTip(lightingFlowLayoutPanel));
                        lightingFlowLayoutPanel.Controls.Add(lightingOutputCheckBox);
                    }
                }
            }
        }

        protected virtual void OnCaptured(EventArgs e)
        {
            // With no subscribers the event field is null, so the call is skipped.
            if (Captured != null) Captured(this, e);
        }

        protected virtual void SetLightingMode(object sender, EventArgs e)
        {
            if (SessionController == null || SessionController.ConnectedSensor == null || program == null)
                return;

            // This starting value is always replaced by the switch, or the method returns.
            LightingMode lightingMode = LightingMode.Live;

            switch (lightingModeList.SelectedIndex)
            {
                case 0:
                    lightingMode = LightingMode.Manual;
                    break;
                case 1:
                    lightingMode = LightingMode.Strobe;
                    break;
                case 2:
                    lightingMode = LightingMode.Live;
                    break;
                // Covers -1, the cleared selection after disconnect, so no mode is written.
                default:
                    return;
            }

            if (program.LightingMode != lightingMode)
            {
                program.LightingMode = lightingMode;
                program.Commit();
            }

            if (SessionController.ConnectedSensor.LightingMode != lightingMode)
            {
                SessionController.ConnectedSensor.LightingMode = lightingMode;
                SessionController.ConnectedSensor.Commit();
            }
        }

        /// <summary>
        /// Whenever something enables the slider while its range holds a single value, it and the
        /// auto button are disabled again. This keeps the rule from SensorConnected even after
        /// UpdateControls runs.
        /// </summary>
        private void shutterEditor_EnabledChanged(object sender, EventArgs e)
        {
            if (shutterEditor.Minimum == shutterEditor.Maximum && shutterEditor.Enabled)
            {
                shutterEditor.Enabled = false;
                autoShutterButton.Enabled = false;
            }
        }
        #endregion

        #region Contained Controls
        /// <summary>
        /// Disposes the designer's component container, which owns the tooltip, before the base
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Shutter slider in microseconds, ranging 0 to 50000 until a sensor supplies its own
        /// limits.
        /// </summary>
        private Foundation.Forms.EditableLogTrackBar shutterEditor;
        private System.Windows.Forms.Button autoShutterButton;
        private System.Windows.Forms.Label shutterLabel;
        private System.Windows.Forms.ComboBox lightingModeList;
        private System.Windows.Forms.Label lightingModeLabel;
        private System.Windows.Forms.FlowLayoutPanel mainFlowLayoutPanel;
        private System.Windows.Forms.Panel mainSettingsPanel;
        private System.Windows.Forms.FlowLayoutPanel lightingFlowLayoutPanel;
        private System.Windows.Forms.Label lightingLabel;
        private System.Windows.Forms.ToolTip toolTip;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CameraControl));
            this.lightingModeLabel = new System.Windows.Forms.Label();
            this.shutterLabel = new System.Windows.Forms.Label();
            this.autoShutterButton = new System.Windows.Forms.Button();
            this.lightingModeList = new System.Windows.Forms.ComboBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.shutterEditor = new Foundation.Forms.EditableLogTrackBar();
            this.mainFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.mainSettingsPanel = new System.Windows.Forms.Panel();
            this.lightingFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.lightingLabel = new System.Windows.Forms.Label();
            this.mainFlowLayoutPanel.SuspendLayout();
            this.mainSettingsPanel.SuspendLayout();
            this.lightingFlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // lightingModeLabel
            // 
            resources.ApplyResources(this.lightingModeLabel, "lightingModeLabel");
            this.lightingModeLabel.Name = "lightingModeLabel";
            this.toolTip.SetToolTip(this.lightingModeLabel, resources.GetString("lightingModeLabel.ToolTip"));
            // 
            // shutterLabel
            // 
            resources.ApplyResources(this.shutterLabel, "shutterLabel");
            this.shutterLabel.Name = "shutterLabel";
            this.toolTip.SetToolTip(this.shutterLabel, resources.GetString("shutterLabel.ToolTip"));
            // 
            // autoShutterButton
            // 
            resources.ApplyResources(this.autoShutterButton, "autoShutterButton");
            this.autoShutterButton.Name = "autoShutterButton";
            this.toolTip.SetToolTip(this.autoShutterButton, resources.GetString("autoShutterButton.ToolTip"));
            this.autoShutterButton.UseVisualStyleBackColor = true;
            this.autoShutterButton.Click += new System.EventHandler(this.AutoAdjustShutter);
            // 
            // lightingModeList
            // 
            resources.ApplyResources(this.lightingModeList, "lightingModeList");
            this.lightingModeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lightingModeList.FormattingEnabled = true;
            this.lightingModeList.Items.AddRange(new object[] {
            resources.GetString("lightingModeList.Items"),
            resources.GetString("lightingModeList.Items1"),
            resources.GetString("lightingModeList.Items2")});
            this.lightingModeList.Name = "lightingModeList";
            this.toolTip.SetToolTip(this.lightingModeList, resources.GetString("lightingModeList.ToolTip"));
            this.lightingModeList.SelectedIndexChanged += new System.EventHandler(this.SetLightingMode);
            // 
            // shutterEditor
            // 
            resources.ApplyResources(this.shutterEditor, "shutterEditor");
            this.shutterEditor.LargeChange = 1000;
            this.shutterEditor.Maximum = 50000;
            this.shutterEditor.Minimum = 0;
            this.shutterEditor.Name = "shutterEditor";
            this.shutterEditor.Scalefactor = 78477.2D;
            this.shutterEditor.SmallChange = 1;
            this.shutterEditor.TickFrequency = 2000;
            this.toolTip.SetToolTip(this.shutterEditor, resources.GetString("shutterEditor.ToolTip"));
            this.shutterEditor.Unit = "µs";
            this.shutterEditor.Value = 0;
            this.shutterEditor.ValueChanged += new System.EventHandler(this.shutterEditor_ValueChanged);
            this.shutterEditor.EnabledChanged += new System.EventHandler(this.shutterEditor_EnabledChanged);
            // 
            // mainFlowLayoutPanel
            // 
            resources.ApplyResources(this.mainFlowLayoutPanel, "mainFlowLayoutPanel");
            this.mainFlowLayoutPanel.Controls.Add(this.mainSettingsPanel);
            this.mainFlowLayoutPanel.Controls.Add(this.lightingFlowLayoutPanel);
            this.mainFlowLayoutPanel.Name = "mainFlowLayoutPanel";
            this.toolTip.SetToolTip(this.mainFlowLayoutPanel, resources.GetString("mainFlowLayoutPanel.ToolTip"));
            // 
            // mainSettingsPanel
            // 
            resources.ApplyResources(this.mainSettingsPanel, "mainSettingsPanel");
            this.mainSettingsPanel.Controls.Add(this.autoShutterButton);
            this.mainSettingsPanel.Controls.Add(this.shutterEditor);
            this.mainSettingsPanel.Controls.Add(this.lightingModeLabel);
            this.mainSettingsPanel.Controls.Add(this.shutterLabel);
            this.mainSettingsPanel.Controls.Add(this.lightingModeList);
            this.mainSettingsPanel.Name = "mainSettingsPanel";
            this.toolTip.SetToolTip(this.mainSettingsPanel, resources.GetString("mainSettingsPanel.ToolTip"));
            // 
            // lightingFlowLayoutPanel
            // 
            resources.ApplyResources(this.lightingFlowLayoutPanel, "lightingFlowLayoutPanel");
            this.lightingFlowLayoutPanel.Controls.Add(this.lightingLabel);
            this.lightingFlowLayoutPanel.Name = "lightingFlowLayoutPanel";
            this.toolTip.SetToolTip(this.lightingFlowLayoutPanel, resources.GetString("lightingFlowLayoutPanel.ToolTip"));
            // 
            // lightingLabel
            // 
            resources.ApplyResources(this.lightingLabel, "lightingLabel");
            this.lightingLabel.Name = "lightingLabel";
            this.toolTip.SetToolTip(this.lightingLabel, resources.GetString("lightingLabel.ToolTip"));
            // 
            // toolTip
            // 
            this.toolTip.IsBalloon = true;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.mainFlowLayoutPanel);
            this.Name = "CameraControl";
            this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.mainFlowLayoutPanel.ResumeLayout(false);
            this.mainFlowLayoutPanel.PerformLayout();
            this.mainSettingsPanel.ResumeLayout(false);
            this.mainSettingsPanel.PerformLayout();
            this.lightingFlowLayoutPanel.ResumeLayout(false);
            this.lightingFlowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
