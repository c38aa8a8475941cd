namespace Sensor.Forms
{
	using System.ComponentModel;
	using System.Windows.Forms;
	
	partial class ReadyOutputForm
	{
		private IContainer components;
		private ComboBox readyPinModeList;
		private TextBox readyImpulseLengthEdit;
		private Button cancelButton;
		private Button okButton;
		private ErrorProvider errorProvider;
		private CheckBox allowProgrammChangeCheckBox;
		private Label readyPinModeLabel;
		private Label readyImpulseLengthLabel;
		private Label msLabel;
		private Panel settingsPanel;
		private FlowLayoutPanel mainFlowLayoutPanel;
		private Panel buttonPanel;
		private FlowLayoutPanel lightingFlowLayoutPanel;
		private Label LightingLabel;
		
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
			this.components = new global::System.ComponentModel.Container();
			global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(global::Sensor.Forms.ReadyOutputForm));
			this.readyPinModeLabel = new global::System.Windows.Forms.Label();
			this.msLabel = new global::System.Windows.Forms.Label();
			this.readyImpulseLengthLabel = new global::System.Windows.Forms.Label();
			this.readyPinModeList = new global::System.Windows.Forms.ComboBox();
			this.readyImpulseLengthEdit = new global::System.Windows.Forms.TextBox();
			this.cancelButton = new global::System.Windows.Forms.Button();
			this.okButton = new global::System.Windows.Forms.Button();
			this.errorProvider = new global::System.Windows.Forms.ErrorProvider(this.components);
			this.allowProgrammChangeCheckBox = new global::System.Windows.Forms.CheckBox();
			this.settingsPanel = new global::System.Windows.Forms.Panel();
			this.mainFlowLayoutPanel = new global::System.Windows.Forms.FlowLayoutPanel();
			this.lightingFlowLayoutPanel = new global::System.Windows.Forms.FlowLayoutPanel();
			this.LightingLabel = new global::System.Windows.Forms.Label();
			this.buttonPanel = new global::System.Windows.Forms.Panel();
			((global::System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.settingsPanel.SuspendLayout();
			this.mainFlowLayoutPanel.SuspendLayout();
			this.lightingFlowLayoutPanel.SuspendLayout();
			this.buttonPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// readyPinModeLabel
			//
			resources.ApplyResources(this.readyPinModeLabel, "readyPinModeLabel");
			this.readyPinModeLabel.Name = "readyPinModeLabel";
			//
			// msLabel
			//
			resources.ApplyResources(this.msLabel, "msLabel");
			this.msLabel.Name = "msLabel";
			//
			// readyImpulseLengthLabel
			//
			resources.ApplyResources(this.readyImpulseLengthLabel, "readyImpulseLengthLabel");
			this.readyImpulseLengthLabel.Name = "readyImpulseLengthLabel";
			//
			// readyPinModeList
			//
			resources.ApplyResources(this.readyPinModeList, "readyPinModeList");
			this.readyPinModeList.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.readyPinModeList.FormattingEnabled = true;
			this.readyPinModeList.Items.AddRange(new object[] {
									resources.GetString("readyPinModeList.Items"),
									resources.GetString("readyPinModeList.Items1"),
									resources.GetString("readyPinModeList.Items2"),
									resources.GetString("readyPinModeList.Items3")});
			this.readyPinModeList.Name = "readyPinModeList";
			this.readyPinModeList.SelectedIndexChanged += new global::System.EventHandler(this.readyPinModeList_SelectedIndexChanged);
			//
			// readyImpulseLengthEdit
			//
			resources.ApplyResources(this.readyImpulseLengthEdit, "readyImpulseLengthEdit");
			this.readyImpulseLengthEdit.Name = "readyImpulseLengthEdit";
			this.readyImpulseLengthEdit.TextChanged += new global::System.EventHandler(this.readyImpulseLengthEdit_TextChanged);
			//
			// cancelButton
			//
			this.cancelButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			//
			// okButton
			//
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.Name = "okButton";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new global::System.EventHandler(this.okButton_Click);
			//
			// errorProvider
			//
			this.errorProvider.BlinkStyle = global::System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.errorProvider.ContainerControl = this;
			//
			// allowProgrammChangeCheckBox
			//
			resources.ApplyResources(this.allowProgrammChangeCheckBox, "allowProgrammChangeCheckBox");
			this.allowProgrammChangeCheckBox.Name = "allowProgrammChangeCheckBox";
			this.allowProgrammChangeCheckBox.UseVisualStyleBackColor = true;
			//
			// settingsPanel
			//
			this.settingsPanel.Controls.Add(this.readyPinModeList);
			this.settingsPanel.Controls.Add(this.allowProgrammChangeCheckBox);
			this.settingsPanel.Controls.Add(this.readyImpulseLengthLabel);
			this.settingsPanel.Controls.Add(this.readyImpulseLengthEdit);
			this.settingsPanel.Controls.Add(this.msLabel);
			this.settingsPanel.Controls.Add(this.readyPinModeLabel);
			resources.ApplyResources(this.settingsPanel, "settingsPanel");
			this.settingsPanel.Name = "settingsPanel";
			//
			// mainFlowLayoutPanel
			//
			resources.ApplyResources(this.mainFlowLayoutPanel, "mainFlowLayoutPanel");
			this.mainFlowLayoutPanel.Controls.Add(this.settingsPanel);
			this.mainFlowLayoutPanel.Controls.Add(this.lightingFlowLayoutPanel);
			this.mainFlowLayoutPanel.Controls.Add(this.buttonPanel);
			this.mainFlowLayoutPanel.Name = "mainFlowLayoutPanel";
			//
			// lightingFlowLayoutPanel
			//
			resources.ApplyResources(this.lightingFlowLayoutPanel, "lightingFlowLayoutPanel");
			this.lightingFlowLayoutPanel.Controls.Add(this.LightingLabel);
			this.lightingFlowLayoutPanel.Name = "lightingFlowLayoutPanel";
			this.lightingFlowLayoutPanel.Paint += new global::System.Windows.Forms.PaintEventHandler(this.lightingFlowLayoutPanel_Paint);
			//
			// LightingLabel
			//
			resources.ApplyResources(this.LightingLabel, "LightingLabel");
			this.LightingLabel.Name = "LightingLabel";
			this.LightingLabel.Click += new global::System.EventHandler(this.LightingLabel_Click);
			//
			// buttonPanel
			//
			resources.ApplyResources(this.buttonPanel, "buttonPanel");
			this.buttonPanel.Controls.Add(this.cancelButton);
			this.buttonPanel.Controls.Add(this.okButton);
			this.buttonPanel.Name = "buttonPanel";
			//
			// ReadyOutputForm
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.mainFlowLayoutPanel);
			this.AcceptButton = this.okButton;
			this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReadyOutputForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = global::System.Windows.Forms.SizeGripStyle.Hide;
			this.Load += new global::System.EventHandler(this.ReadyOutputForm_Load);
			((global::System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.settingsPanel.ResumeLayout(false);
			this.settingsPanel.PerformLayout();
			this.mainFlowLayoutPanel.ResumeLayout(false);
			this.mainFlowLayoutPanel.PerformLayout();
			this.lightingFlowLayoutPanel.ResumeLayout(false);
			this.lightingFlowLayoutPanel.PerformLayout();
			this.buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
