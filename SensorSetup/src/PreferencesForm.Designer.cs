namespace Sensor.Forms
{
    partial class PreferencesForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreferencesForm));
            this.LanguageComboBox = new System.Windows.Forms.ComboBox();
            this.LanguageLabel = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.StorageLabel = new System.Windows.Forms.Label();
            this.StorageTextbox = new System.Windows.Forms.TextBox();
            this.StorageButton = new System.Windows.Forms.Button();
            this.StorageBrowseDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.adviceLabel = new System.Windows.Forms.Label();
            this.adviceButton = new System.Windows.Forms.Button();
            System.Windows.Forms.Label LanguageHintLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label StorageHintLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label adviceHintLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // LanguageHintLabel
            // 
            resources.ApplyResources(LanguageHintLabel, "LanguageHintLabel");
            LanguageHintLabel.Name = "LanguageHintLabel";
            // 
            // StorageHintLabel
            // 
            resources.ApplyResources(StorageHintLabel, "StorageHintLabel");
            StorageHintLabel.Name = "StorageHintLabel";
            // 
            // adviceHintLabel
            // 
            resources.ApplyResources(adviceHintLabel, "adviceHintLabel");
            adviceHintLabel.Name = "adviceHintLabel";
            // 
            // LanguageComboBox
            // 
            this.LanguageComboBox.DisplayMember = "Name";
            this.LanguageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LanguageComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.LanguageComboBox, "LanguageComboBox");
            this.LanguageComboBox.Name = "LanguageComboBox";
            // 
            // LanguageLabel
            // 
            resources.ApplyResources(this.LanguageLabel, "LanguageLabel");
            this.LanguageLabel.Name = "LanguageLabel";
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // StorageLabel
            // 
            resources.ApplyResources(this.StorageLabel, "StorageLabel");
            this.StorageLabel.Name = "StorageLabel";
            // 
            // StorageTextbox
            // 
            resources.ApplyResources(this.StorageTextbox, "StorageTextbox");
            this.StorageTextbox.Name = "StorageTextbox";
            this.StorageTextbox.ReadOnly = true;
            // 
            // StorageButton
            // 
            resources.ApplyResources(this.StorageButton, "StorageButton");
            this.StorageButton.Name = "StorageButton";
            this.StorageButton.UseVisualStyleBackColor = true;
            this.StorageButton.Click += new System.EventHandler(this.StorageButton_Click);
            // 
            // adviceLabel
            // 
            resources.ApplyResources(this.adviceLabel, "adviceLabel");
            this.adviceLabel.Name = "adviceLabel";
            // 
            // adviceButton
            // 
            resources.ApplyResources(this.adviceButton, "adviceButton");
            this.adviceButton.Name = "adviceButton";
            this.adviceButton.UseVisualStyleBackColor = true;
            this.adviceButton.Click += new System.EventHandler(this.adviceButton_Click);
            // 
            // PreferencesForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(adviceHintLabel);
            this.Controls.Add(this.adviceButton);
            this.Controls.Add(this.adviceLabel);
            this.Controls.Add(StorageHintLabel);
            this.Controls.Add(this.StorageButton);
            this.Controls.Add(this.StorageTextbox);
            this.Controls.Add(this.StorageLabel);
            this.Controls.Add(LanguageHintLabel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.LanguageLabel);
            this.Controls.Add(this.LanguageComboBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "PreferencesForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.PreferencesForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox LanguageComboBox;
        private System.Windows.Forms.Label LanguageLabel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Label StorageLabel;
        private System.Windows.Forms.TextBox StorageTextbox;
        private System.Windows.Forms.Button StorageButton;
        private System.Windows.Forms.FolderBrowserDialog StorageBrowseDialog;
        private System.Windows.Forms.Label adviceLabel;
        private System.Windows.Forms.Button adviceButton;
    }
}
