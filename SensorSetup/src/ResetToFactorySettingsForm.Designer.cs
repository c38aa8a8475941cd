namespace Sensor.Forms
{
	using System.ComponentModel;
	using System.Windows.Forms;
	
	partial class ResetToFactorySettingsForm
	{
		private IContainer components;
		private PictureBox pictureBox;
		private Panel panel;
		private Label textLabel;
		private Button cancelButton;
		private Button okButton;
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(global::Sensor.Forms.ResetToFactorySettingsForm));
			this.pictureBox = new global::System.Windows.Forms.PictureBox();
			this.panel = new global::System.Windows.Forms.Panel();
			this.textLabel = new global::System.Windows.Forms.Label();
			this.cancelButton = new global::System.Windows.Forms.Button();
			this.okButton = new global::System.Windows.Forms.Button();
			((global::System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
			this.panel.SuspendLayout();
			this.SuspendLayout();
			//
			// pictureBox
			//
			resources.ApplyResources(this.pictureBox, "pictureBox");
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.TabStop = false;
			//
			// panel
			//
			resources.ApplyResources(this.panel, "panel");
			this.panel.BackColor = global::System.Drawing.SystemColors.Window;
			this.panel.Controls.Add(this.textLabel);
			this.panel.Controls.Add(this.pictureBox);
			this.panel.Name = "panel";
			//
			// textLabel
			//
			resources.ApplyResources(this.textLabel, "textLabel");
			this.textLabel.Name = "textLabel";
			//
			// cancelButton
			//
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new global::System.EventHandler(this.cancelButton_Click);
			//
			// okButton
			//
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.Name = "okButton";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new global::System.EventHandler(this.okButton_Click);
			//
			// ResetToFactorySettingsForm
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.panel);
			this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ResetToFactorySettingsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			((global::System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
			this.panel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
