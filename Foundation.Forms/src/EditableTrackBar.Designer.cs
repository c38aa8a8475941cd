using System;
using System.Windows.Forms;

namespace Foundation.Forms {
    partial class EditableTrackBar {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditableTrackBar));
            this.trackBar = new System.Windows.Forms.TrackBar();
            this.numericUpDown = new AdvancedNumericUpDown();
            this.maxDisplay = new System.Windows.Forms.Label();
            this.textDisplay = new System.Windows.Forms.Label();
            this.minDisplay = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // trackBar
            // 
            resources.ApplyResources(this.trackBar, "trackBar");
            this.trackBar.Name = "trackBar";
            this.trackBar.Scroll += new System.EventHandler(this.takeValueFromTrackBar);
            // 
            // numericUpDown
            // 
            resources.ApplyResources(this.numericUpDown, "numericUpDown");
            this.numericUpDown.Name = "numericUpDown";
            this.numericUpDown.ValueChanged += new System.EventHandler(this.takeValueFromNumericUpDown);
            // 
            // maxDisplay
            // 
            resources.ApplyResources(this.maxDisplay, "maxDisplay");
            this.maxDisplay.Name = "maxDisplay";
            // 
            // textDisplay
            // 
            resources.ApplyResources(this.textDisplay, "textDisplay");
            this.textDisplay.AutoEllipsis = true;
            this.textDisplay.Name = "textDisplay";
            // 
            // minDisplay
            // 
            resources.ApplyResources(this.minDisplay, "minDisplay");
            this.minDisplay.Name = "minDisplay";
            // 
            // EditableTrackBar
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.textDisplay);
            this.Controls.Add(this.minDisplay);
            this.Controls.Add(this.maxDisplay);
            this.Controls.Add(this.numericUpDown);
            this.Controls.Add(this.trackBar);
            this.Name = "EditableTrackBar";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.trackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label minDisplay;
        private System.Windows.Forms.Label textDisplay;
        private System.Windows.Forms.Label maxDisplay;
        private AdvancedNumericUpDown numericUpDown;
        private System.Windows.Forms.TrackBar trackBar;
    }
}
