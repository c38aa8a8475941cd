/*
 * Shows the camera parameter editor inside a group box that grows and shrinks with the editor.
 * Each size change of the group is copied into the form's AutoScrollMinSize, so scroll bars follow
 * the group instead of the form's own layout.
 */
using System;

using WeifenLuo.WinFormsUI.Docking;

using Sensor.Properties;
using Sensor.Model;

namespace Sensor.Forms.Views
{
    /// <summary>
    /// This panel provides parameter fileds for the device camera.
    /// </summary>

    public class CameraForm : SensorDockContent
    {
        private System.ComponentModel.IContainer components = null;
        public CameraControl cameraParameterEditor;
        
        private System.Windows.Forms.GroupBox cameraSetupGroup;

        public CameraForm()
        {
            // This call is required by the Designer.
            InitializeComponent();

            Text = Resources.WTCameraForm;
            TabText = Resources.WTCameraForm;
            // Replaces the designer's placeholder title; this must come after InitializeComponent.
            cameraSetupGroup.Text = Resources.GTParameters;
        }

        // Workaround for DockPanel bug. The panel now uses its
        // anchored positions instead of AutoScroll.

        private void cameraSetupGroup_SizeChanged(object sender, EventArgs e)
        {
            // Example: if the group grows to 330 by 250, scroll bars appear once the client area
            // is smaller than 330 by 250.
            AutoScrollMinSize = cameraSetupGroup.Size;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CameraForm));
            this.cameraSetupGroup = new System.Windows.Forms.GroupBox();
            this.cameraParameterEditor = new Sensor.Forms.CameraControl();
            this.cameraSetupGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // cameraSetupGroup
            // 
            this.cameraSetupGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cameraSetupGroup.AutoSize = true;
            this.cameraSetupGroup.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.cameraSetupGroup.Controls.Add(this.cameraParameterEditor);
            this.cameraSetupGroup.Location = new System.Drawing.Point(0, 0);
            this.cameraSetupGroup.Name = "cameraSetupGroup";
            this.cameraSetupGroup.Size = new System.Drawing.Size(330, 170);
            this.cameraSetupGroup.TabIndex = 0;
            this.cameraSetupGroup.TabStop = false;
            this.cameraSetupGroup.Text = "cameraSetupGroup";
            this.cameraSetupGroup.SizeChanged += new System.EventHandler(this.cameraSetupGroup_SizeChanged);
            // 
            // cameraParameterEditor
            // 
            this.cameraParameterEditor.AutoSize = true;
            this.cameraParameterEditor.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.cameraParameterEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cameraParameterEditor.Location = new System.Drawing.Point(3, 16);
            this.cameraParameterEditor.Margin = new System.Windows.Forms.Padding(0);
            this.cameraParameterEditor.Name = "cameraParameterEditor";
            this.cameraParameterEditor.SessionController = null;
            this.cameraParameterEditor.Size = new System.Drawing.Size(324, 151);
            this.cameraParameterEditor.TabIndex = 0;
            this.cameraParameterEditor.UiController = null;
            // 
            // CameraForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(337, 176);
            this.Controls.Add(this.cameraSetupGroup);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HideOnClose = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CameraForm";
            this.SessionUserControl = this.cameraParameterEditor;
            this.Text = "CameraForm";
            this.cameraSetupGroup.ResumeLayout(false);
            this.cameraSetupGroup.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    
    }
}
