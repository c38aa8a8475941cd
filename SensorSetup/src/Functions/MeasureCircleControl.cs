/*
 * Edits one MeasureCircle function, held in the inherited function field, through a settings panel
 * with a live preview. UpdateFromData copies the model into the controls, or disables the whole
 * panel when there is no function. Each control's handler writes its value back to the model and
 * calls Commit. For most edge and filter settings it also asks previewControl to redraw. The three
 * text boxes parse the text on every keystroke, report problems through one shared ErrorProvider,
 * and put the stored value back when focus leaves them.
 */
namespace Sensor.Forms.Functions {
    using System;
    using System.Windows.Forms;

    using Foundation.Forms;

    using Sensor.Model;
    using Sensor.Model.Functions;
    using Sensor.Properties;

    /// <summary>
    /// Settings panel for a MeasureCircle function. Each handler writes to the model and commits
    /// only when the value differs from the stored one. UpdateFromData sets control values, which
    /// raises the same change events, so a refresh does not commit again.
    /// </summary>
    public class MeasureCircleControl : FunctionControl {
        //Required designer variable.
        private System.ComponentModel.IContainer components = null;

        private CheckBox nextToCircleCheckBox;
        private CheckBox removeSingleEdgesCheckBox;
        private CheckBox firstEdgeCheckBox;
        private Label PercentLabel;
        private Label RequiredEdgePercentageLabel;
        private AdvancedNumericUpDown RequiredEdgePercentageNumericUpDown;
        private AdvancedNumericUpDown EdgeThresholdNumericUpDown;
        private Label EdgeThresholdLabel;
        private Label EdgeFilterMaxLabel;
        private Label EdgeFilterMinLabel;
        private Label EdgeTransitionLabel;
        private ComboBox EdgeTransitionComboBox;
        private TrackBar EdgeFilterTrackBar;
        /// <summary>
        /// Shared by the three text boxes for format, sign and minimum/maximum order errors. Each
        /// handler clears only the error of the box it is responsible for, unless it is told to
        /// clear the other box's error.
        /// </summary>
        private ErrorProvider errorProvider;
        private Label EdgeFilterLabel;
        private Label label4;
        private Label nextToCircleLabel;
        private TextBox nextToCircleTextBox;
        private Label label2;
        private Label label1;
        private Label rangeLabel;
        private TextBox nominalLowerTextBox;
        private TextBox nominalUpperTextBox;
        private Label nominalLowerLabel;
        private Label nominalUpperLabel;
        /// <summary>
        /// Receives the edited function in functionChanged. Most handlers call DeterminePreview
        /// after a commit. The percentage handler and the two radius handlers commit without asking
        /// for a redraw.
        /// </summary>
        private PreviewControl previewControl;
        private Label distanceLabel;
        private Label DistanceTypeLabel;
        private ComboBox distanceTypeComboBox;

        /// <summary>
        /// The distance combo must be filled before UpdateFromData, which selects by searching its
        /// items.
        /// </summary>
        public MeasureCircleControl() {
            InitializeComponent();
            fillDistanceTypeComboBox();
            UpdateFromData();
        }

        /// <summary>
        /// Both overrides tie this panel to MeasureCircle, which matches the casts of function to
        /// MeasureCircle throughout the handlers below.
        /// </summary>
        public override short TypeCode {
            get {
                return MeasureCircle.MeasureCircleTypeCode;
            }
        }

        public override Type FunctionType {
            get {
                return typeof(MeasureCircle);
            }
        }

        /// <summary>
        /// Each item's Index is the enum's integer value. UpdateFromData and the change handler
        /// both match on it, so the order of items does not matter.
        /// </summary>
        private void fillDistanceTypeComboBox() {
            // Clearing first means a repeated call cannot add a second copy of the two items.
            distanceTypeComboBox.Items.Clear();
            ComboBoxTagItem item = new ComboBoxTagItem(Resources.DMTypeAverage, (int)Function.DistanceMeasurementType.Average, (int)Function.DistanceMeasurementType.Average);
            distanceTypeComboBox.Items.Add(item);
            item = new ComboBoxTagItem(Resources.DMTypeAllWithinToleranceCircle, (int)Function.DistanceMeasurementType.AllWithinToleranceCircle, (int)Function.DistanceMeasurementType.AllWithinToleranceCircle);
            distanceTypeComboBox.Items.Add(item);
        }

        protected override void functionChanged() {
            base.functionChanged();
            // The preview is given the same object that the handlers change, so their later
            // DeterminePreview calls work on the values they just committed.
            previewControl.Function = function;
        }

        private void distanceTypeComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            ComboBoxTagItem item = distanceTypeComboBox.SelectedItem as ComboBoxTagItem;
            // SelectedItem is null while nothing is selected, for example right after the items
            // are cleared.
            if (item == null) {
                return;
            }
            // When UpdateFromData selects the item that matches the model, this handler runs
            // again. The indexes are equal, so nothing is committed a second time.
            if ((int)((MeasureCircle)function).DistanceType != item.Index) {
                ((MeasureCircle)function).DistanceType = (Function.DistanceMeasurementType)item.Index;
                function.Commit();
                previewControl.DeterminePreview();
            }
        }

        private void EdgeTransitionComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            if (function == null) {
                return;
            }
            // Index 0 stands for an EdgeTransition whose integer value is -1, and index 1 for
            // Direct. Any other stored value shows as index 1. A SelectedIndex of -1 matches no
            // case and changes nothing.
            switch (EdgeTransitionComboBox.SelectedIndex) {
                case 0:
                    if ((int)((MeasureCircle)function).EdgeTransition != -1) {
                        ((MeasureCircle)function).EdgeTransition = Function.EdgeTransitionType.DontCare;
                        function.Commit();
                        previewControl.DeterminePreview();
                    }
                    break;
                case 1:
                    if (((MeasureCircle)function).EdgeTransition != Function.EdgeTransitionType.Direct) {
                        ((MeasureCircle)function).EdgeTransition = Function.EdgeTransitionType.Direct;
                        function.Commit();
                        previewControl.DeterminePreview();
                    }
                    break;
            }
        }

        private void EdgeFilterTrackBar_Scroll(object sender, EventArgs e) {
            if (function == null) {
                return;
            }
            // The bar limits Value to its own Minimum..Maximum, and UpdateFromData sets Maximum to
            // EdgeFilterMax. Any position the user picks is therefore stored as it is, with no
            // further range check.
            if (((MeasureCircle)function).EdgeFilter != EdgeFilterTrackBar.Value) {
                ((MeasureCircle)function).EdgeFilter = EdgeFilterTrackBar.Value;
                function.Commit();
                previewControl.DeterminePreview();
            }
        }

        private void EdgeThresholdNumericUpDown_ValueChanged(object sender, EventArgs e) {
            // Only the two numeric handlers check updating. Every other handler relies on the
            // equality test alone.
            if (function == null || updating) {
                return;
            }
            // The control's range is 1 to 255 (set in the designer). The cast to int drops any
            // fraction before storing.
            if ((decimal)((MeasureCircle)function).EdgeThreshold != EdgeThresholdNumericUpDown.Value) {
                ((MeasureCircle)function).EdgeThreshold = (int)EdgeThresholdNumericUpDown.Value;
                function.Commit();
                previewControl.DeterminePreview();
            }
        }

        private void RequiredEdgePercentageNumericUpDown_ValueChanged(object sender, EventArgs e) {
            if (function == null || updating) {
                return;
            }
            // ex:
            // percentage value of 17 is entered by the user
            // internally, store value of 17000
            int newValue = (int)(RequiredEdgePercentageNumericUpDown.Value * 1000);
            // Unlike the edge settings, this commit is not followed by DeterminePreview.
            if (((MeasureCircle)function).RequiredEdgePercentage != newValue) {
                ((MeasureCircle)function).RequiredEdgePercentage = newValue;
                function.Commit();
            }
        }

        /// <summary>
        /// This runs on every keystroke, so half-typed text such as "" or "-" only sets an error
        /// and leaves the model unchanged. A value below the minimum is still stored. The order
        /// error is set later, in TextBoxLeave.
        /// </summary>
        private void nominalUpperTextBox_TextChanged(object sender, EventArgs e) {
            // Only the upper box's TextChanged is wired to this handler, so sender is that box.
            TextBox textBox = sender as TextBox;
            if (textBox != null) {
                // Double.Parse uses the current culture, which matches the ToString calls that
                // fill these boxes. Any exception other than the two handled below is caught by
                // the final catch and leaves both the model and the error icons unchanged.
                try {
                    double newValue = Double.Parse(textBox.Text);
                    // The format error is cleared first, and a negative value sets its own error
                    // below. Text that parses to the stored value neither commits nor clears the
                    // other box's error.
                    this.errorProvider.SetError(textBox, "");
                    if (((MeasureCircle)function).TargetMaximumRadius != newValue) {
                        // Zero passes, so 0 is a valid maximum. Text such as "-0.5" parses and
                        // gets the positive-only error instead.
                        if (newValue >= 0) {
                            // This only clears the lower box's order error once the pair is in
                            // order again. It never blocks the store.
                            if (newValue >= ((MeasureCircle)function).TargetMinimumRadius) {
                                this.errorProvider.SetError(this.nominalLowerTextBox, "");
                            }
                            ((MeasureCircle)function).TargetMaximumRadius = newValue;
                            function.Commit();
                        }
                        else {
                            this.errorProvider.SetError(textBox, Resources.OnlyPositiveNumbersError);
                        }
                    }
                }
                catch (OverflowException) {
                    // On .NET Framework, Double.Parse throws OverflowException for numbers outside
                    // the double range.
                    this.errorProvider.SetError(textBox, Resources.OnlyPositiveNumbersError);
                }
                catch (FormatException) {
                    this.errorProvider.SetError(textBox, Resources.OnlyNumbersError);
                }
                catch {
                }
            }
        }
        
        /// <summary>
        /// This mirrors the upper-box handler with the comparison reversed. It accepts 0 and above,
        /// and clears the upper box's order error only when the new minimum does not exceed the
        /// stored maximum.
        /// </summary>
        private void nominalLowerTextBox_TextChanged(object sender, EventArgs e) {
            TextBox textBox = sender as TextBox;
            if (textBox != null) {
                try {
                    double newValue = Double.Parse(textBox.Text);
                    this.errorProvider.SetError(textBox, "");
                    if (((MeasureCircle)function).TargetMinimumRadius != newValue) {
                        if (newValue >= 0) {
                            // Equal values count as ordered on both sides. A minimum of 4 with a
                            // maximum of 4 clears the other box here and is also not flagged by
                            // TextBoxLeave, because that check is a strict greater-than.
                            if (newValue <= ((MeasureCircle)function).TargetMaximumRadius) {
                                this.errorProvider.SetError(this.nominalUpperTextBox, "");
                            }
                            ((MeasureCircle)function).TargetMinimumRadius = newValue;
                            function.Commit();
                        }
                        else {
                            this.errorProvider.SetError(textBox, Resources.OnlyPositiveNumbersError);
                        }
                    }
                }
                catch (OverflowException) {
                    this.errorProvider.SetError(textBox, Resources.OnlyPositiveNumbersError);
                }
                catch (FormatException) {
                    this.errorProvider.SetError(textBox, Resources.OnlyNumbersError);
                }
                catch {
                }
            }
        }
        
        /// <summary>
        /// This switches on the Name strings set in InitializeComponent, so renaming a box in the
        /// designer silently stops this handler. Leaving a box replaces rejected text with the
        /// stored value.
        /// </summary>
        private void TextBoxLeave(object sender, EventArgs e) {
            TextBox box = sender as TextBox;
            if (box != null) {
                if (function != null) {
                    switch (box.Name) {
                        case "nominalUpperTextBox":
                            // Setting Text raises TextChanged, which parses the stored value. It
                            // finds it equal and does not commit.
                            this.nominalUpperTextBox.Text = ((MeasureCircle)function).TargetMaximumRadius.ToString();
                            // The order check runs only when focus leaves, so each box flags its
                            // own side if the minimum exceeds the maximum.
                            if (((MeasureCircle)function).TargetMinimumRadius > ((MeasureCircle)function).TargetMaximumRadius) {
                                // This check must come after the Text assignment. That
                                // assignment's TextChanged clears this box's error, and would
                                // erase an order error set before it.
                                this.errorProvider.SetError(this.nominalUpperTextBox, Resources.ErrorUpperValue);
                            }
                            break;
                        case "nominalLowerTextBox":
                            this.nominalLowerTextBox.Text = ((MeasureCircle)function).TargetMinimumRadius.ToString();
                            if (((MeasureCircle)function).TargetMinimumRadius > ((MeasureCircle)function).TargetMaximumRadius) {
                                this.errorProvider.SetError(this.nominalLowerTextBox, Resources.ErrorLowerValue);
                            }
                            break;
                        case "nextToCircleTextBox":
                            // This box has no partner value, so it gets no order check, only the
                            // restore of the stored distance.
                            this.nextToCircleTextBox.Text = ((MeasureCircle)function).FilterNextToCircleMaxDistance.ToString();
                            break;
                    }
                }
            }
        }

        private void firstEdgeCheckBox_CheckedChanged(object sender, EventArgs e) {
            // Unlike the cast handlers above, the as-cast turns a null function, or one of another
            // type, into an early return.
            MeasureCircle measureCircle = function as MeasureCircle;
            if (measureCircle == null) {
                return;
            }
            if (measureCircle.FilterOnlyFirst != firstEdgeCheckBox.Checked) {
                measureCircle.FilterOnlyFirst = firstEdgeCheckBox.Checked;
                measureCircle.Commit();
                previewControl.DeterminePreview();
            }
        }

        private void removeSingleEdgesCheckBox_CheckedChanged(object sender, EventArgs e) {
            MeasureCircle measureCircle = function as MeasureCircle;
            if (measureCircle == null) {
                return;
            }
            if (measureCircle.FilterRemoveSingleEdges != removeSingleEdgesCheckBox.Checked) {
                measureCircle.FilterRemoveSingleEdges = removeSingleEdgesCheckBox.Checked;
                measureCircle.Commit();
                previewControl.DeterminePreview();
            }
        }

        private void nextToCircleCheckBox_CheckedChanged(object sender, EventArgs e) {
            MeasureCircle measureCircle = function as MeasureCircle;
            if (measureCircle == null) {
                return;
            }
            if (measureCircle.FilterNextToCircle != nextToCircleCheckBox.Checked) {
                measureCircle.FilterNextToCircle = nextToCircleCheckBox.Checked;
                measureCircle.Commit();
                previewControl.DeterminePreview();
            }
            // The dependent controls are enabled even when the model already matched.
            // UpdateFromData sets them directly because CheckedChanged does not fire when Checked
            // is unchanged.
            this.nextToCircleTextBox.Enabled = nextToCircleCheckBox.Checked;
            this.nextToCircleLabel.Enabled = nextToCircleCheckBox.Checked;
            this.distanceLabel.Enabled = nextToCircleCheckBox.Checked;
        }

        /// <summary>
        /// This reads the field instead of sender. The rules are the same as for the radius boxes,
        /// with an added preview refresh.
        /// </summary>
        private void nextToLineTextBox_TextChanged(object sender, EventArgs e) {
            if (this.nextToCircleTextBox != null) {
                try {
                    double newValue = Double.Parse(this.nextToCircleTextBox.Text);
                    this.errorProvider.SetError(this.nextToCircleTextBox, "");
                    // As with the radius boxes, 0 is accepted. Only a value that differs from the
                    // stored one commits and redraws the preview.
                    if (((MeasureCircle)function).FilterNextToCircleMaxDistance != newValue) {
                        if (newValue >= 0) {
                            ((MeasureCircle)function).FilterNextToCircleMaxDistance = newValue;
                            function.Commit();
                            previewControl.DeterminePreview();
                        }
                        else {
                            this.errorProvider.SetError(this.nextToCircleTextBox, Resources.OnlyPositiveNumbersError);
                        }
                    }
                }
                catch (OverflowException) {
                    this.errorProvider.SetError(this.nextToCircleTextBox, Resources.OnlyPositiveNumbersError);
                }
                catch (FormatException) {
                    this.errorProvider.SetError(this.nextToCircleTextBox, Resources.OnlyNumbersError);
                }
                catch {
                }
            }
        }

        protected override void UpdateFromData() {
            // When the function is null, disable all the controls of this view
            if (function == null) {
                this.Enabled = false;
                return;
            }
            this.Enabled = true;

            // With the as-cast, a non-null function of another type gives null here, and the
            // member reads below would then throw.
            MeasureCircle measureCircle = function as MeasureCircle;

            // If no item matches the stored DistanceType, the previous selection stays.
            for (int i = 0; i < distanceTypeComboBox.Items.Count; i++) {
                ComboBoxTagItem item = distanceTypeComboBox.Items[i] as ComboBoxTagItem;
                if (item != null && item.Index == (int)measureCircle.DistanceType) {
                    distanceTypeComboBox.SelectedIndex = i;
                    break;
                }
            }
            // Any stored value other than -1 selects index 1. If a different value was stored, the
            // resulting SelectedIndexChanged then writes Direct into the model.
            if ((int)measureCircle.EdgeTransition == -1) {
                EdgeTransitionComboBox.SelectedIndex = 0;
            }
            else {
                EdgeTransitionComboBox.SelectedIndex = 1;
            }
            // Maximum must be set before Value, because a TrackBar throws when Value lies outside
            // Minimum..Maximum.
            EdgeFilterTrackBar.Maximum = measureCircle.EdgeFilterMax;
            // The label shows the same maximum the bar was just given, so the visible range
            // follows the function.
            EdgeFilterMaxLabel.Text = measureCircle.EdgeFilterMax.ToString();
            // For example, with EdgeFilterMax 10 and a stored EdgeFilter of 12, the bar shows its
            // Minimum and the model keeps 12.
            if (measureCircle.EdgeFilter >= EdgeFilterTrackBar.Minimum && measureCircle.EdgeFilter <= EdgeFilterTrackBar.Maximum) {
                EdgeFilterTrackBar.Value = measureCircle.EdgeFilter;
            }
            else {
                // Setting Value from code does not raise Scroll, so an out-of-range EdgeFilter
                // stays in the model while the bar shows the minimum.
                EdgeFilterTrackBar.Value = EdgeFilterTrackBar.Minimum;
            }
            // Minimum and Maximum come from the designer as 1 and 255. A stored threshold of 0
            // therefore shows as 1, and the model keeps 0.
            if (measureCircle.EdgeThreshold >= (int)EdgeThresholdNumericUpDown.Minimum && measureCircle.EdgeThreshold <= (int)EdgeThresholdNumericUpDown.Maximum) {
                EdgeThresholdNumericUpDown.Value = measureCircle.EdgeThreshold;
            }
            else {
                // Unlike the track bar, this raises ValueChanged; while a function is being shown
                // the handler writes nothing, so the stored threshold stays.
                EdgeThresholdNumericUpDown.Value = EdgeThresholdNumericUpDown.Minimum;
            }

            // ex:
            // internal store contains value of 17000
            // show percentage in user interface as 17
            decimal newValue = (decimal)Math.Round((double)measureCircle.RequiredEdgePercentage / 1000);
            // Math.Round rounds halves to even, so 17500 shows as 18 and 16500 as 16. An
            // out-of-range result falls back to the minimum. Neither is written back while the
            // function is being shown.
            if (newValue >= RequiredEdgePercentageNumericUpDown.Minimum && newValue <= RequiredEdgePercentageNumericUpDown.Maximum) {
                RequiredEdgePercentageNumericUpDown.Value = newValue;
            }
            else {
                RequiredEdgePercentageNumericUpDown.Value = RequiredEdgePercentageNumericUpDown.Minimum;
            }

            // When the text changes, each assignment raises TextChanged. That clears the box's own
            // error icon, including an earlier order error, and commits nothing because the parsed
            // value equals the stored one.
            this.nominalUpperTextBox.Text = measureCircle.TargetMaximumRadius.ToString();
            this.nominalLowerTextBox.Text = measureCircle.TargetMinimumRadius.ToString();
            // CheckedChanged fires only when Checked actually changes. When it does, the handler
            // finds the model already equal and does not commit.
            this.firstEdgeCheckBox.Checked = measureCircle.FilterOnlyFirst;
            this.removeSingleEdgesCheckBox.Checked = measureCircle.FilterRemoveSingleEdges;
            this.nextToCircleCheckBox.Checked = measureCircle.FilterNextToCircle;
            // The dependent controls are set explicitly here for the same reason as in
            // nextToCircleCheckBox_CheckedChanged.
            this.nextToCircleTextBox.Enabled = measureCircle.FilterNextToCircle;
            this.nextToCircleLabel.Enabled = measureCircle.FilterNextToCircle;
            this.distanceLabel.Enabled = measureCircle.FilterNextToCircle;
            // This is set last. Its TextChanged parses the stored value, finds it equal, and does
            // not commit.
            this.nextToCircleTextBox.Text = measureCircle.FilterNextToCircleMaxDistance.ToString();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// errorProvider was created with components as its container, so disposing components also
        /// releases the error provider.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MeasureCircleControl));
            this.nextToCircleCheckBox = new System.Windows.Forms.CheckBox();
            this.removeSingleEdgesCheckBox = new System.Windows.Forms.CheckBox();
            this.firstEdgeCheckBox = new System.Windows.Forms.CheckBox();
            this.PercentLabel = new System.Windows.Forms.Label();
            this.RequiredEdgePercentageLabel = new System.Windows.Forms.Label();
            this.RequiredEdgePercentageNumericUpDown = new AdvancedNumericUpDown();
            this.EdgeThresholdNumericUpDown = new AdvancedNumericUpDown();
            this.EdgeThresholdLabel = new System.Windows.Forms.Label();
            this.EdgeFilterMaxLabel = new System.Windows.Forms.Label();
            this.EdgeFilterMinLabel = new System.Windows.Forms.Label();
            this.EdgeTransitionLabel = new System.Windows.Forms.Label();
            this.EdgeTransitionComboBox = new System.Windows.Forms.ComboBox();
            this.EdgeFilterTrackBar = new System.Windows.Forms.TrackBar();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.EdgeFilterLabel = new System.Windows.Forms.Label();
            this.nextToCircleTextBox = new System.Windows.Forms.TextBox();
            this.nextToCircleLabel = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.nominalUpperLabel = new System.Windows.Forms.Label();
            this.nominalLowerLabel = new System.Windows.Forms.Label();
            this.nominalUpperTextBox = new System.Windows.Forms.TextBox();
            this.nominalLowerTextBox = new System.Windows.Forms.TextBox();
            this.rangeLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.previewControl = new PreviewControl();
            this.distanceLabel = new System.Windows.Forms.Label();
            this.DistanceTypeLabel = new System.Windows.Forms.Label();
            this.distanceTypeComboBox = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.RequiredEdgePercentageNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EdgeThresholdNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EdgeFilterTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // nextToCircleCheckBox
            // 
            resources.ApplyResources(this.nextToCircleCheckBox, "nextToCircleCheckBox");
            this.nextToCircleCheckBox.Name = "nextToCircleCheckBox";
            this.nextToCircleCheckBox.UseVisualStyleBackColor = true;
            this.nextToCircleCheckBox.CheckedChanged += new System.EventHandler(this.nextToCircleCheckBox_CheckedChanged);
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
            // EdgeFilterTrackBar
            // 
            resources.ApplyResources(this.EdgeFilterTrackBar, "EdgeFilterTrackBar");
            this.EdgeFilterTrackBar.LargeChange = 1;
            this.EdgeFilterTrackBar.Name = "EdgeFilterTrackBar";
            this.EdgeFilterTrackBar.Scroll += new System.EventHandler(this.EdgeFilterTrackBar_Scroll);
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            // 
            // EdgeFilterLabel
            // 
            resources.ApplyResources(this.EdgeFilterLabel, "EdgeFilterLabel");
            this.EdgeFilterLabel.Name = "EdgeFilterLabel";
            // 
            // nextToCircleTextBox
            // 
            resources.ApplyResources(this.nextToCircleTextBox, "nextToCircleTextBox");
            this.nextToCircleTextBox.Name = "nextToCircleTextBox";
            this.nextToCircleTextBox.TextChanged += new System.EventHandler(this.nextToLineTextBox_TextChanged);
            this.nextToCircleTextBox.Leave += new System.EventHandler(this.TextBoxLeave);
            // 
            // nextToCircleLabel
            // 
            resources.ApplyResources(this.nextToCircleLabel, "nextToCircleLabel");
            this.nextToCircleLabel.Name = "nextToCircleLabel";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // nominalUpperLabel
            // 
            resources.ApplyResources(this.nominalUpperLabel, "nominalUpperLabel");
            this.nominalUpperLabel.Name = "nominalUpperLabel";
            // 
            // nominalLowerLabel
            // 
            resources.ApplyResources(this.nominalLowerLabel, "nominalLowerLabel");
            this.nominalLowerLabel.Name = "nominalLowerLabel";
            // 
            // nominalUpperTextBox
            // 
            resources.ApplyResources(this.nominalUpperTextBox, "nominalUpperTextBox");
            this.nominalUpperTextBox.Name = "nominalUpperTextBox";
            this.nominalUpperTextBox.TextChanged += new System.EventHandler(this.nominalUpperTextBox_TextChanged);
            this.nominalUpperTextBox.Leave += new System.EventHandler(this.TextBoxLeave);
            // 
            // nominalLowerTextBox
            // 
            resources.ApplyResources(this.nominalLowerTextBox, "nominalLowerTextBox");
            this.nominalLowerTextBox.Name = "nominalLowerTextBox";
            this.nominalLowerTextBox.TextChanged += new System.EventHandler(this.nominalLowerTextBox_TextChanged);
            this.nominalLowerTextBox.Leave += new System.EventHandler(this.TextBoxLeave);
            // 
            // rangeLabel
            // 
            resources.ApplyResources(this.rangeLabel, "rangeLabel");
            this.rangeLabel.Name = "rangeLabel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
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
            // MeasureCircleControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DistanceTypeLabel);
            this.Controls.Add(this.distanceTypeComboBox);
            this.Controls.Add(this.distanceLabel);
            this.Controls.Add(this.previewControl);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.nextToCircleLabel);
            this.Controls.Add(this.nextToCircleTextBox);
            this.Controls.Add(this.nextToCircleCheckBox);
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
            this.Controls.Add(this.EdgeFilterTrackBar);
            this.Controls.Add(this.EdgeFilterLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rangeLabel);
            this.Controls.Add(this.nominalLowerTextBox);
            this.Controls.Add(this.nominalUpperTextBox);
            this.Controls.Add(this.nominalLowerLabel);
            this.Controls.Add(this.nominalUpperLabel);
            this.Name = "MeasureCircleControl";
            ((System.ComponentModel.ISupportInitialize)(this.RequiredEdgePercentageNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EdgeThresholdNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EdgeFilterTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
