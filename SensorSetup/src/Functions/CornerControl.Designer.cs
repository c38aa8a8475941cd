namespace Sensor.Forms.Functions
{
  public partial class CornerControl
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Initializes the components.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CornerControl));
      this.label4 = new System.Windows.Forms.Label();
      this.removeSingleEdgesCheckBox = new System.Windows.Forms.CheckBox();
      this.firstEdgeCheckBox = new System.Windows.Forms.CheckBox();
      this.PercentLabel = new System.Windows.Forms.Label();
      this.RequiredEdgePercentageLabel = new System.Windows.Forms.Label();
      this.RequiredEdgePercentageNumericUpDown = new Foundation.Forms.AdvancedNumericUpDown();
      this.EdgeThresholdNumericUpDown = new Foundation.Forms.AdvancedNumericUpDown();
      this.EdgeThresholdLabel = new System.Windows.Forms.Label();
      this.EdgeFilterMaxLabel = new System.Windows.Forms.Label();
      this.EdgeFilterMinLabel = new System.Windows.Forms.Label();
      this.EdgeTransitionLabel = new System.Windows.Forms.Label();
      this.EdgeTransitionComboBox = new System.Windows.Forms.ComboBox();
      this.EdgeFilterLabel = new System.Windows.Forms.Label();
      this.EdgeFilterTrackBar = new System.Windows.Forms.TrackBar();
      this.previewControl = new Sensor.Forms.PreviewControl();
      ((System.ComponentModel.ISupportInitialize)(this.RequiredEdgePercentageNumericUpDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.EdgeThresholdNumericUpDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.EdgeFilterTrackBar)).BeginInit();
      this.SuspendLayout();
      // 
      // label4
      // 
      resources.ApplyResources(this.label4, "label4");
      this.label4.Name = "label4";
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
      // PercentLabel
      // 
      resources.ApplyResources(this.PercentLabel, "PercentLabel");
      this.PercentLabel.Name = "PercentLabel";
      // 
      // RequiredEdgePercentageLabel
      // 
      resources.ApplyResources(this.RequiredEdgePercentageLabel, "RequiredEdgePercentageLabel");
      this.RequiredEdgePercentageLabel.Name = "RequiredEdgePercentageLabel";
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
      // previewControl
      // 
      this.previewControl.ExpectedNumberOfPreviews = 2;
      this.previewControl.Function = null;
      resources.ApplyResources(this.previewControl, "previewControl");
      this.previewControl.Name = "previewControl";
      // 
      // CornerControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.previewControl);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.removeSingleEdgesCheckBox);
      this.Controls.Add(this.firstEdgeCheckBox);
      this.Controls.Add(this.PercentLabel);
      this.Controls.Add(this.RequiredEdgePercentageLabel);
      this.Controls.Add(this.RequiredEdgePercentageNumericUpDown);
      this.Controls.Add(this.EdgeThresholdNumericUpDown);
      this.Controls.Add(this.EdgeThresholdLabel);
      this.Controls.Add(this.EdgeFilterMaxLabel);
      this.Controls.Add(this.EdgeFilterMinLabel);
      this.Controls.Add(this.EdgeTransitionLabel);
      this.Controls.Add(this.EdgeTransitionComboBox);
      this.Controls.Add(this.EdgeFilterLabel);
      this.Controls.Add(this.EdgeFilterTrackBar);
      this.Name = "CornerControl";
      ((System.ComponentModel.ISupportInitialize)(this.RequiredEdgePercentageNumericUpDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.EdgeThresholdNumericUpDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.EdgeFilterTrackBar)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #region Fields
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.CheckBox removeSingleEdgesCheckBox;
    private System.Windows.Forms.CheckBox firstEdgeCheckBox;
    private System.Windows.Forms.Label PercentLabel;
    private System.Windows.Forms.Label RequiredEdgePercentageLabel;
    private Foundation.Forms.AdvancedNumericUpDown RequiredEdgePercentageNumericUpDown;
    private Foundation.Forms.AdvancedNumericUpDown EdgeThresholdNumericUpDown;
    private System.Windows.Forms.Label EdgeThresholdLabel;
    private System.Windows.Forms.Label EdgeFilterMaxLabel;
    private System.Windows.Forms.Label EdgeFilterMinLabel;
    private System.Windows.Forms.Label EdgeTransitionLabel;
    private System.Windows.Forms.ComboBox EdgeTransitionComboBox;
    private System.Windows.Forms.Label EdgeFilterLabel;
    private System.Windows.Forms.TrackBar EdgeFilterTrackBar;
    private PreviewControl previewControl;
    #endregion
    #region Dispose
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion
  }
}
