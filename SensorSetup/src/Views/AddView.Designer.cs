namespace Sensor.Forms.Views
{
    partial class AddView
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddView));
            this.baseViewLabel = new System.Windows.Forms.Label();
            this.baseViewComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // baseViewLabel
            // 
            resources.ApplyResources(this.baseViewLabel, "baseViewLabel");
            this.baseViewLabel.Name = "baseViewLabel";
            // 
            // baseViewComboBox
            // 
            this.baseViewComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.baseViewComboBox, "baseViewComboBox");
            this.baseViewComboBox.Name = "baseViewComboBox";
            // 
            // okButton
            // 
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // AddView
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "AddView";
            this.Controls.Add(this.baseViewLabel);
            this.Controls.Add(this.baseViewComboBox);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label baseViewLabel;
        private System.Windows.Forms.ComboBox baseViewComboBox;
    }
}
