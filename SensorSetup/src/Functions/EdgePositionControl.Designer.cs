namespace Sensor.Forms.Functions
{
	partial class EdgePositionControl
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

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EdgePositionControl));
			this.PercentLabel = new System.Windows.Forms.Label();
			this.RequiredEdgePercentageNumericUpDown = new Foundation.Forms.AdvancedNumericUpDown();
			this.EdgeThresholdNumericUpDown = new Foundation.Forms.AdvancedNumericUpDown();
			this.EdgeThresholdLabel = new System.Windows.Forms.Label();
			this.EdgeFilterMaxLabel = new System.Windows.Forms.Label();
			this.EdgeFilterMinLabel = new System.Windows.Forms.Label();
			this.EdgeTransitionLabel = new System.Windows.Forms.Label();
			this.EdgeTransitionComboBox = new System.Windows.Forms.ComboBox();
			this.EdgeFilterLabel = new System.Windows.Forms.Label();
			this.EdgeFilterTrackBar = new System.Windows.Forms.TrackBar();
			this.DistanceTypeLabel = new System.Windows.Forms.Label();
			this.distanceTypeComboBox = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.rangeLabel = new System.Windows.Forms.Label();
			this.nominalLowerTextBox = new System.Windows.Forms.TextBox();
			this.nominalUpperTextBox = new System.Windows.Forms.TextBox();
			this.nominalLowerLabel = new System.Windows.Forms.Label();
			this.nominalUpperLabel = new System.Windows.Forms.Label();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.RequiredEdgePercentageLabel = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.nextToLineLabel = new System.Windows.Forms.Label();
			this.nextToLineTextBox = new System.Windows.Forms.TextBox();
			this.nextToLineCheckBox = new System.Windows.Forms.CheckBox();
			this.removeSingleEdgesCheckBox = new System.Windows.Forms.CheckBox();
			this.firstEdgeCheckBox = new System.Windows.Forms.CheckBox();
			this.previewControl = new PreviewControl();
			this.distanceLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.RequiredEdgePercentageNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.EdgeThresholdNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.EdgeFilterTrackBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// PercentLabel
			// 
			resources.ApplyResources(this.PercentLabel, "PercentLabel");
			this.PercentLabel.Name = "PercentLabel";
			// 
			// RequiredEdgePercentageNumericUpDown
			// 
			resources.ApplyResources(this.RequiredEdgePercentageNumericUpDown, "RequiredEdgePercentageNumericUpDown");
			this.RequiredEdgePercentageNumericUpDown.Name = "RequiredEdgePercentageNumericUpDown";
			this.RequiredEdgePercentageNumericUpDown.ValueChanged += new System.EventHandler(this.RequiredEdgePercentageNumericUpDown_ValueChanged);
			// 
			// EdgeThresholdNumericUpDown
			// 
			resources.ApplyResources(this.EdgeThresholdNumericUpDown, "EdgeThresholdNumericUpDown");
			this.EdgeThresholdNumericUpDown.Maximum = new decimal(new int[] {
			255,
			0,
			0,
			0});
			this.EdgeThresholdNumericUpDown.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.EdgeThresholdNumericUpDown.Name = "EdgeThresholdNumericUpDown";
			this.EdgeThresholdNumericUpDown.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.EdgeThresholdNumericUpDown.ValueChanged += new System.EventHandler(this.EdgeThresholdNumericUpDown_ValueChanged);
			// 
			// EdgeThresholdLabel
			// 
			resources.ApplyResources(this.EdgeThresholdLabel, "EdgeThresholdLabel");
			this.EdgeThresholdLabel.Name = "EdgeThresholdLabel";
			// 
			// EdgeFilterMaxLabel
			// 
			resources.ApplyResources(this.EdgeFilterMaxLabel, "EdgeFilterMaxLabel");
			this.EdgeFilterMaxLabel.Name = "EdgeFilterMaxLabel";
			// 
			// EdgeFilterMinLabel
			// 
			resources.ApplyResources(this.EdgeFilterMinLabel, "EdgeFilterMinLabel");
			this.EdgeFilterMinLabel.Name = "EdgeFilterMinLabel";
			// 
			// EdgeTransitionLabel
			// 
			resources.ApplyResources(this.EdgeTransitionLabel, "EdgeTransitionLabel");
			this.EdgeTransitionLabel.Name = "EdgeTransitionLabel";
			// 
			// EdgeTransitionComboBox
			// 
			this.EdgeTransitionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.EdgeTransitionComboBox.FormattingEnabled = true;
			this.EdgeTransitionComboBox.Items.AddRange(new object[] {
			resources.GetString("EdgeTransitionComboBox.Items"),
			resources.GetString("EdgeTransitionComboBox.Items1")});
			resources.ApplyResources(this.EdgeTransitionComboBox, "EdgeTransitionComboBox");
			this.EdgeTransitionComboBox.Name = "EdgeTransitionComboBox";
			this.EdgeTransitionComboBox.SelectedIndexChanged += new System.EventHandler(this.EdgeTransitionComboBox_SelectedIndexChanged);
			// 
			// EdgeFilterLabel
			// 
			resources.ApplyResources(this.EdgeFilterLabel, "EdgeFilterLabel");
			this.EdgeFilterLabel.Name = "EdgeFilterLabel";
			// 
			// EdgeFilterTrackBar
			// 
			resources.ApplyResources(this.EdgeFilterTrackBar, "EdgeFilterTrackBar");
			this.EdgeFilterTrackBar.LargeChange = 1;
			this.EdgeFilterTrackBar.Name = "EdgeFilterTrackBar";
			this.EdgeFilterTrackBar.Scroll += new System.EventHandler(this.EdgeFilterTrackBar_Scroll);
			// 
			// DistanceTypeLabel
			// 
			resources.ApplyResources(this.DistanceTypeLabel, "DistanceTypeLabel");
			this.DistanceTypeLabel.Name = "DistanceTypeLabel";
			// 
			// distanceTypeComboBox
			// 
			this.distanceTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.distanceTypeComboBox.FormattingEnabled = true;
			resources.ApplyResources(this.distanceTypeComboBox, "distanceTypeComboBox");
			this.distanceTypeComboBox.Name = "distanceTypeComboBox";
			this.distanceTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.distanceTypeComboBox_SelectedIndexChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// rangeLabel
			// 
			resources.ApplyResources(this.rangeLabel, "rangeLabel");
			this.rangeLabel.Name = "rangeLabel";
			// 
			// nominalLowerTextBox
			// 
			resources.ApplyResources(this.nominalLowerTextBox, "nominalLowerTextBox");
			this.nominalLowerTextBox.Name = "nominalLowerTextBox";
			this.nominalLowerTextBox.TextChanged += new System.EventHandler(this.nominalLowerTextBox_TextChanged);
			this.nominalLowerTextBox.Leave += new System.EventHandler(this.TextBoxLeave);
			// 
			// nominalUpperTextBox
			// 
			resources.ApplyResources(this.nominalUpperTextBox, "nominalUpperTextBox");
			this.nominalUpperTextBox.Name = "nominalUpperTextBox";
			this.nominalUpperTextBox.TextChanged += new System.EventHandler(this.nominalUpperTextBox_TextChanged);
			this.nominalUpperTextBox.Leave += new System.EventHandler(this.TextBoxLeave);
			// 
			// nominalLowerLabel
			// 
			resources.ApplyResources(this.nominalLowerLabel, "nominalLowerLabel");
			this.nominalLowerLabel.Name = "nominalLowerLabel";
			// 
			// nominalUpperLabel
			// 
			resources.ApplyResources(this.nominalUpperLabel, "nominalUpperLabel");
			this.nominalUpperLabel.Name = "nominalUpperLabel";
			// 
			// errorProvider
			// 
			this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.errorProvider.ContainerControl = this;
			// 
			// RequiredEdgePercentageLabel
			// 
			resources.ApplyResources(this.RequiredEdgePercentageLabel, "RequiredEdgePercentageLabel");
			this.RequiredEdgePercentageLabel.Name = "RequiredEdgePercentageLabel";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// nextToLineLabel
			// 
			resources.ApplyResources(this.nextToLineLabel, "nextToLineLabel");
			this.nextToLineLabel.Name = "nextToLineLabel";
			// 
			// nextToLineTextBox
			// 
			resources.ApplyResources(this.nextToLineTextBox, "nextToLineTextBox");
			this.nextToLineTextBox.Name = "nextToLineTextBox";
			this.nextToLineTextBox.TextChanged += new System.EventHandler(this.nextToLineTextBox_TextChanged);
			this.nextToLineTextBox.Leave += new System.EventHandler(this.TextBoxLeave);
			// 
			// nextToLineCheckBox
			// 
			resources.ApplyResources(this.nextToLineCheckBox, "nextToLineCheckBox");
			this.nextToLineCheckBox.Name = "nextToLineCheckBox";
			this.nextToLineCheckBox.UseVisualStyleBackColor = true;
			this.nextToLineCheckBox.CheckedChanged += new System.EventHandler(this.nextToLineCheckBox_CheckedChanged);
			// 
			// removeSingleEdgesCheckBox
			// 
			resources.ApplyResources(this.removeSingleEdgesCheckBox, "removeSingleEdgesCheckBox");
			this.removeSingleEdgesCheckBox.Name = "removeSingleEdgesCheckBox";
			this.removeSingleEdgesCheckBox.UseVisualStyleBackColor = true;
			this.removeSingleEdgesCheckBox.CheckedChanged += new System.EventHandler(this.removeSingleEdgesCheckBox_CheckedChanged);
			// 
			// firstEdgeCheckBox
			// 
			resources.ApplyResources(this.firstEdgeCheckBox, "firstEdgeCheckBox");
			this.firstEdgeCheckBox.Name = "firstEdgeCheckBox";
			this.firstEdgeCheckBox.UseVisualStyleBackColor = true;
			this.firstEdgeCheckBox.CheckedChanged += new System.EventHandler(this.firstEdgeCheckBox_CheckedChanged);
			// 
			// previewControl
			// 
			this.previewControl.ExpectedNumberOfPreviews = 1;
			this.previewControl.Function = null;
			resources.ApplyResources(this.previewControl, "previewControl");
			this.previewControl.Name = "previewControl";
			// 
			// distanceLabel
			// 
			resources.ApplyResources(this.distanceLabel, "distanceLabel");
			this.distanceLabel.Name = "distanceLabel";
			// 
			// EdgePositionControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.distanceLabel);
			this.Controls.Add(this.previewControl);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.nextToLineLabel);
			this.Controls.Add(this.nextToLineTextBox);
			this.Controls.Add(this.nextToLineCheckBox);
			this.Controls.Add(this.removeSingleEdgesCheckBox);
			this.Controls.Add(this.firstEdgeCheckBox);
			this.Controls.Add(this.RequiredEdgePercentageLabel);
			this.Controls.Add(this.PercentLabel);
			this.Controls.Add(this.RequiredEdgePercentageNumericUpDown);
			this.Controls.Add(this.EdgeThresholdNumericUpDown);
			this.Controls.Add(this.EdgeThresholdLabel);
			this.Controls.Add(this.EdgeFilterMaxLabel);
			this.Controls.Add(this.EdgeFilterMinLabel);
			this.Controls.Add(this.EdgeTransitionLabel);
			this.Controls.Add(this.EdgeTransitionComboBox);
			this.Controls.Add(this.EdgeFilterLabel);
			this.Controls.Add(this.EdgeFilterTrackBar);
			this.Controls.Add(this.DistanceTypeLabel);
			this.Controls.Add(this.distanceTypeComboBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.rangeLabel);
			this.Controls.Add(this.nominalLowerTextBox);
			this.Controls.Add(this.nominalUpperTextBox);
			this.Controls.Add(this.nominalLowerLabel);
			this.Controls.Add(this.nominalUpperLabel);
			this.Name = "EdgePositionControl";
			((System.ComponentModel.ISupportInitialize)(this.RequiredEdgePercentageNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.EdgeThresholdNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.EdgeFilterTrackBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label PercentLabel;
		private Foundation.Forms.AdvancedNumericUpDown RequiredEdgePercentageNumericUpDown;
		private Foundation.Forms.AdvancedNumericUpDown EdgeThresholdNumericUpDown;
		private System.Windows.Forms.Label EdgeThresholdLabel;
		private System.Windows.Forms.Label EdgeFilterMaxLabel;
		private System.Windows.Forms.Label EdgeFilterMinLabel;
		private System.Windows.Forms.Label EdgeTransitionLabel;
		private System.Windows.Forms.ComboBox EdgeTransitionComboBox;
		private System.Windows.Forms.Label EdgeFilterLabel;
		private System.Windows.Forms.TrackBar EdgeFilterTrackBar;
		private System.Windows.Forms.Label DistanceTypeLabel;
		private System.Windows.Forms.ComboBox distanceTypeComboBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label rangeLabel;
		private System.Windows.Forms.TextBox nominalLowerTextBox;
		private System.Windows.Forms.TextBox nominalUpperTextBox;
		private System.Windows.Forms.Label nominalLowerLabel;
		private System.Windows.Forms.Label nominalUpperLabel;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private System.Windows.Forms.Label RequiredEdgePercentageLabel;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label nextToLineLabel;
		private System.Windows.Forms.TextBox nextToLineTextBox;
		private System.Windows.Forms.CheckBox nextToLineCheckBox;
		private System.Windows.Forms.CheckBox removeSingleEdgesCheckBox;
		private System.Windows.Forms.CheckBox firstEdgeCheckBox;
		private PreviewControl previewControl;
		private System.Windows.Forms.Label distanceLabel;
	}
}
