namespace Sensor.Forms.ProcessCommunication
{
    partial class ProtocolSchunkControl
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProtocolSchunkControl));
            this.NotificationCheckBox = new System.Windows.Forms.CheckBox();
            this.SystemOfUnitsBox = new System.Windows.Forms.ComboBox();
            this.SystemOfUnitsLabel = new System.Windows.Forms.Label();
            this.GroupIDBox = new System.Windows.Forms.TextBox();
            this.GroupIDLabel = new System.Windows.Forms.Label();
            this.ModulIDBox = new System.Windows.Forms.TextBox();
            this.ModulIDLabel = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // NotificationCheckBox
            // 
            resources.ApplyResources(this.NotificationCheckBox, "NotificationCheckBox");
            this.NotificationCheckBox.Name = "NotificationCheckBox";
            this.NotificationCheckBox.UseVisualStyleBackColor = true;
            // 
            // SystemOfUnitsBox
            // 
            this.SystemOfUnitsBox.DisplayMember = "Text";
            this.SystemOfUnitsBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SystemOfUnitsBox.FormattingEnabled = true;
            resources.ApplyResources(this.SystemOfUnitsBox, "SystemOfUnitsBox");
            this.SystemOfUnitsBox.Name = "SystemOfUnitsBox";
            // 
            // SystemOfUnitsLabel
            // 
            resources.ApplyResources(this.SystemOfUnitsLabel, "SystemOfUnitsLabel");
            this.SystemOfUnitsLabel.Name = "SystemOfUnitsLabel";
            // 
            // GroupIDBox
            // 
            resources.ApplyResources(this.GroupIDBox, "GroupIDBox");
            this.GroupIDBox.Name = "GroupIDBox";
            this.GroupIDBox.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
            this.GroupIDBox.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxValidating);
            // 
            // GroupIDLabel
            // 
            resources.ApplyResources(this.GroupIDLabel, "GroupIDLabel");
            this.GroupIDLabel.Name = "GroupIDLabel";
            // 
            // ModulIDBox
            // 
            resources.ApplyResources(this.ModulIDBox, "ModulIDBox");
            this.ModulIDBox.Name = "ModulIDBox";
            this.ModulIDBox.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
            this.ModulIDBox.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxValidating);
            // 
            // ModulIDLabel
            // 
            resources.ApplyResources(this.ModulIDLabel, "ModulIDLabel");
            this.ModulIDLabel.Name = "ModulIDLabel";
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            // 
            // ProtocolSchunkControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.NotificationCheckBox);
            this.Controls.Add(this.SystemOfUnitsBox);
            this.Controls.Add(this.SystemOfUnitsLabel);
            this.Controls.Add(this.GroupIDBox);
            this.Controls.Add(this.GroupIDLabel);
            this.Controls.Add(this.ModulIDBox);
            this.Controls.Add(this.ModulIDLabel);
            this.Name = "ProtocolSchunkControl";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox NotificationCheckBox;
        private System.Windows.Forms.ComboBox SystemOfUnitsBox;
        private System.Windows.Forms.Label SystemOfUnitsLabel;
        private System.Windows.Forms.TextBox GroupIDBox;
        private System.Windows.Forms.Label GroupIDLabel;
        private System.Windows.Forms.TextBox ModulIDBox;
        private System.Windows.Forms.Label ModulIDLabel;
    }
}
