namespace Sensor.Forms
{
	using System.ComponentModel;
	using System.Windows.Forms;
	
	partial class ProgramManager
	{
		private IContainer components;
		private global::Sensor.Forms.ProgramListEditor programListEditor;
		private Button closeButton;
		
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
			global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(global::Sensor.Forms.ProgramManager));
			this.closeButton = new global::System.Windows.Forms.Button();
			this.programListEditor = new global::Sensor.Forms.ProgramListEditor();
			this.SuspendLayout();
			//
			// closeButton
			//
			resources.ApplyResources(this.closeButton, "closeButton");
			this.closeButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Name = "closeButton";
			this.closeButton.UseVisualStyleBackColor = true;
			this.closeButton.Click += new global::System.EventHandler(this.closeButton_Click);
			//
			// programListEditor
			//
			resources.ApplyResources(this.programListEditor, "programListEditor");
			this.programListEditor.BackColor = global::System.Drawing.SystemColors.Control;
			this.programListEditor.CommandController = null;
			this.programListEditor.Name = "programListEditor";
			this.programListEditor.SessionController = null;
			//
			// ProgramManager
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.closeButton;
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.programListEditor);
			this.Name = "ProgramManager";
			this.ShowInTaskbar = false;
			this.FormClosed += new global::System.Windows.Forms.FormClosedEventHandler(this.ProgramManager_FormClosed);
			this.ResumeLayout(false);
		}
	}
}
