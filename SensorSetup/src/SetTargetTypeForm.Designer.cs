namespace Sensor.Forms
{
    partial class SetTargetTypeForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetTargetTypeForm));
            this.FromLabel = new System.Windows.Forms.Label();
            this.fromNumericUpDown = new Foundation.Forms.AdvancedNumericUpDown();
            this.toNumericUpDown = new Foundation.Forms.AdvancedNumericUpDown();
            this.toLabel = new System.Windows.Forms.Label();
            this.setFixedTypeRadioButton = new System.Windows.Forms.RadioButton();
            this.typeComboBox = new System.Windows.Forms.ComboBox();
            this.setCurrentTypeRadioButton = new System.Windows.Forms.RadioButton();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.dtSetzenLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.fromNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // FromLabel
            // 
            resources.ApplyResources(this.FromLabel, "FromLabel");
            this.FromLabel.Name = "FromLabel";
            // 
            // fromNumericUpDown
            // 
            resources.ApplyResources(this.fromNumericUpDown, "fromNumericUpDown");
            this.fromNumericUpDown.Maximum = new decimal(new int[] {
            99999999,
            0,
            0,
            0});
            this.fromNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.fromNumericUpDown.Name = "fromNumericUpDown";
            this.fromNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.fromNumericUpDown.ValueChanged += new System.EventHandler(this.fromNumericUpDown_ValueChanged);
            // 
            // toNumericUpDown
            // 
            resources.ApplyResources(this.toNumericUpDown, "toNumericUpDown");
            this.toNumericUpDown.Maximum = new decimal(new int[] {
            99999999,
            0,
            0,
            0});
            this.toNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.toNumericUpDown.Name = "toNumericUpDown";
            this.toNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.toNumericUpDown.ValueChanged += new System.EventHandler(this.toNumericUpDown_ValueChanged);
            // 
            // toLabel
            // 
            resources.ApplyResources(this.toLabel, "toLabel");
            this.toLabel.Name = "toLabel";
            // 
            // setFixedTypeRadioButton
            // 
            resources.ApplyResources(this.setFixedTypeRadioButton, "setFixedTypeRadioButton");
            this.setFixedTypeRadioButton.Checked = true;
            this.setFixedTypeRadioButton.Name = "setFixedTypeRadioButton";
            this.setFixedTypeRadioButton.TabStop = true;
            this.setFixedTypeRadioButton.UseVisualStyleBackColor = true;
            this.setFixedTypeRadioButton.CheckedChanged += new System.EventHandler(this.setFixedTypeRadioButton_CheckedChanged);
            // 
            // typeComboBox
            // 
            this.typeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.typeComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.typeComboBox, "typeComboBox");
            this.typeComboBox.Name = "typeComboBox";
            // 
            // setCurrentTypeRadioButton
            // 
            resources.ApplyResources(this.setCurrentTypeRadioButton, "setCurrentTypeRadioButton");
            this.setCurrentTypeRadioButton.Name = "setCurrentTypeRadioButton";
            this.setCurrentTypeRadioButton.TabStop = true;
            this.setCurrentTypeRadioButton.UseVisualStyleBackColor = true;
            this.setCurrentTypeRadioButton.CheckedChanged += new System.EventHandler(this.setCurrentTypeRadioButton_CheckedChanged);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // dtSetzenLabel
            // 
            resources.ApplyResources(this.dtSetzenLabel, "dtSetzenLabel");
            this.dtSetzenLabel.Name = "dtSetzenLabel";
            // 
            // SetTargetTypeForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.dtSetzenLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.setCurrentTypeRadioButton);
            this.Controls.Add(this.typeComboBox);
            this.Controls.Add(this.setFixedTypeRadioButton);
            this.Controls.Add(this.toLabel);
            this.Controls.Add(this.toNumericUpDown);
            this.Controls.Add(this.fromNumericUpDown);
            this.Controls.Add(this.FromLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetTargetTypeForm";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.fromNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label FromLabel;
        private Foundation.Forms.AdvancedNumericUpDown fromNumericUpDown;
        private Foundation.Forms.AdvancedNumericUpDown toNumericUpDown;
        private System.Windows.Forms.Label toLabel;
        private System.Windows.Forms.RadioButton setFixedTypeRadioButton;
        private System.Windows.Forms.ComboBox typeComboBox;
        private System.Windows.Forms.RadioButton setCurrentTypeRadioButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label dtSetzenLabel;
    }
}
