using Foundation.Forms;

namespace Sensor.Forms.Functions
{
    partial class AngleControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label rangeLabel;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox removeSingleEdgesCheckBox;
        private System.Windows.Forms.CheckBox firstEdgeCheckBox;
        private System.Windows.Forms.Label PercentLabel;
        private System.Windows.Forms.Label RequiredEdgePercentageLabel;
        private AdvancedNumericUpDown RequiredEdgePercentageNumericUpDown;
        private AdvancedNumericUpDown EdgeThresholdNumericUpDown;
        private System.Windows.Forms.Label EdgeThresholdLabel;
        private System.Windows.Forms.Label EdgeFilterMaxLabel;
        private System.Windows.Forms.Label EdgeFilterMinLabel;
        private System.Windows.Forms.Label EdgeTransitionLabel;
        private System.Windows.Forms.ComboBox EdgeTransitionComboBox;
        private System.Windows.Forms.Label EdgeFilterLabel;
        private System.Windows.Forms.TrackBar EdgeFilterTrackBar;
        private PreviewControl previewControl;
        private AdvancedNumericUpDown endAngleEdit;
        private AdvancedNumericUpDown startAngleEdit;
        private System.Windows.Forms.Label degLabel2;
        private System.Windows.Forms.Label degLabel1;
        private Foundation.Forms.CircleSegment angleEdit;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AngleControl));
            this.rangeLabel = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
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
            this.previewControl = new PreviewControl();
            this.endAngleEdit = new Foundation.Forms.AdvancedNumericUpDown();
            this.startAngleEdit = new Foundation.Forms.AdvancedNumericUpDown();
            this.degLabel2 = new System.Windows.Forms.Label();
            this.degLabel1 = new System.Windows.Forms.Label();
            this.angleEdit = new Foundation.Forms.CircleSegment();
            var endAngleLabel = new System.Windows.Forms.Label();
            var startAngleLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RequiredEdgePercentageNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EdgeThresholdNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EdgeFilterTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.endAngleEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startAngleEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // endAngleLabel
            // 
            resources.ApplyResources(endAngleLabel, "endAngleLabel");
            endAngleLabel.ForeColor = System.Drawing.Color.Firebrick;
            endAngleLabel.Name = "endAngleLabel";
            // 
            // startAngleLabel
            // 
            resources.ApplyResources(startAngleLabel, "startAngleLabel");
            startAngleLabel.ForeColor = System.Drawing.Color.Green;
            startAngleLabel.Name = "startAngleLabel";
            // 
            // rangeLabel
            // 
            resources.ApplyResources(this.rangeLabel, "rangeLabel");
            this.rangeLabel.Name = "rangeLabel";
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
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
            // endAngleEdit
            // 
            resources.ApplyResources(this.endAngleEdit, "endAngleEdit");
            this.endAngleEdit.DecimalPlaces = 1;
            this.endAngleEdit.Maximum = new decimal(new int[] {
            361,
            0,
            0,
            0});
            this.endAngleEdit.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.endAngleEdit.Name = "endAngleEdit";
            this.endAngleEdit.ValueChanged += new System.EventHandler(this.endAngleEdit_ValueChanged);
            // 
            // startAngleEdit
            // 
            resources.ApplyResources(this.startAngleEdit, "startAngleEdit");
            this.startAngleEdit.DecimalPlaces = 1;
            this.startAngleEdit.Maximum = new decimal(new int[] {
            361,
            0,
            0,
            0});
            this.startAngleEdit.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.startAngleEdit.Name = "startAngleEdit";
            this.startAngleEdit.ValueChanged += new System.EventHandler(this.startAngleEdit_ValueChanged);
            // 
            // degLabel2
            // 
            resources.ApplyResources(this.degLabel2, "degLabel2");
            this.degLabel2.Name = "degLabel2";
            // 
            // degLabel1
            // 
            resources.ApplyResources(this.degLabel1, "degLabel1");
            this.degLabel1.Name = "degLabel1";
            // 
            // angleEdit
            // 
            this.angleEdit.EndKnobColor = System.Drawing.Color.Firebrick;
            resources.ApplyResources(this.angleEdit, "angleEdit");
            this.angleEdit.Name = "angleEdit";
            this.angleEdit.RingWidth = 8;
            this.angleEdit.StartKnobColor = System.Drawing.Color.Green;
            this.angleEdit.TabStop = false;
            this.angleEdit.ZeroAxisDirection = Foundation.Forms.ZeroAxisDirection.North;
            this.angleEdit.StartAngleChanged += new System.EventHandler(this.angleEdit_StartAngleChanged);
            this.angleEdit.EndAngleChanged += new System.EventHandler(this.angleEdit_EndAngleChanged);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.endAngleEdit);
            this.Controls.Add(this.startAngleEdit);
            this.Controls.Add(this.degLabel2);
            this.Controls.Add(this.degLabel1);
            this.Controls.Add(endAngleLabel);
            this.Controls.Add(startAngleLabel);
            this.Controls.Add(this.angleEdit);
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
            this.Controls.Add(this.rangeLabel);
            this.Name = "AngleControl";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RequiredEdgePercentageNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EdgeThresholdNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EdgeFilterTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.endAngleEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startAngleEdit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
