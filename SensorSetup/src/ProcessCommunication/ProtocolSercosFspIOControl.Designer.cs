namespace Sensor.Forms.ProcessCommunication
{
    partial class ProtocolSercosFspIOControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProtocolSercosFspIOControl));
            this.CoordinateSystemGroupBox = new System.Windows.Forms.GroupBox();
            this.WorldRadioButton = new System.Windows.Forms.RadioButton();
            this.ImageRadioButton = new System.Windows.Forms.RadioButton();
            this.ModuleGroupBox = new System.Windows.Forms.GroupBox();
            this.hintLabel = new System.Windows.Forms.Label();
            this.ModuleNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.ModuleLabel = new System.Windows.Forms.Label();
            this.CoordinateSystemGroupBox.SuspendLayout();
            this.ModuleGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ModuleNumericUpDown)).BeginInit();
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
            // ModuleGroupBox
            // 
            this.ModuleGroupBox.Controls.Add(this.hintLabel);
            this.ModuleGroupBox.Controls.Add(this.ModuleNumericUpDown);
            this.ModuleGroupBox.Controls.Add(this.ModuleLabel);
            resources.ApplyResources(this.ModuleGroupBox, "ModuleGroupBox");
            this.ModuleGroupBox.Name = "ModuleGroupBox";
            this.ModuleGroupBox.TabStop = false;
            // 
            // hintLabel
            // 
            resources.ApplyResources(this.hintLabel, "hintLabel");
            this.hintLabel.Name = "hintLabel";
            // 
            // ModuleNumericUpDown
            // 
            resources.ApplyResources(this.ModuleNumericUpDown, "ModuleNumericUpDown");
            this.ModuleNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ModuleNumericUpDown.Name = "ModuleNumericUpDown";
            this.ModuleNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ModuleLabel
            // 
            resources.ApplyResources(this.ModuleLabel, "ModuleLabel");
            this.ModuleLabel.Name = "ModuleLabel";
            // 
            // ProtocolSercosFspIOControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ModuleGroupBox);
            this.Controls.Add(this.CoordinateSystemGroupBox);
            this.Name = "ProtocolSercosFspIOControl";
            this.CoordinateSystemGroupBox.ResumeLayout(false);
            this.CoordinateSystemGroupBox.PerformLayout();
            this.ModuleGroupBox.ResumeLayout(false);
            this.ModuleGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ModuleNumericUpDown)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox CoordinateSystemGroupBox;
        private System.Windows.Forms.RadioButton WorldRadioButton;
        private System.Windows.Forms.RadioButton ImageRadioButton;
        private System.Windows.Forms.GroupBox ModuleGroupBox;
        private System.Windows.Forms.Label ModuleLabel;
        private System.Windows.Forms.NumericUpDown ModuleNumericUpDown;
        private System.Windows.Forms.Label hintLabel;
    }
}
