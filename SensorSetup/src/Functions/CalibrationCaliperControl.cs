/*
 * Edits the settings of a CalibrationCaliper function through a WinForms panel and keeps the
 * controls and the model in step in both directions. UpdateFromData copies each stored value into
 * its control, and clamps values that fall outside a control's range. The change handlers copy
 * each user edit back only when it differs from the stored value, then call Commit. Most of them
 * also rebuild the preview. functionChanged hands the current function to the embedded
 * PreviewControl, and TextBoxLeave restores the text boxes from the model when the user leaves
 * them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Foundation.Forms;

using static Sensor.Model.Function;
using Sensor.Model.Functions;
using Sensor.Properties;

namespace Sensor.Forms.Functions
{
    /// <summary>
    /// Inherits the function field and the updating flag from FunctionControl, and overrides its
    /// UpdateFromData and functionChanged hooks.
    /// </summary>
    public class CalibrationCaliperControl : FunctionControl
    {
        /// <summary>
        /// Owns the components created with it, of which errorProvider is one, so Dispose releases
        /// them together.
        /// </summary>
        private IContainer components;
        private TextBox targetDistanceTextBox;
        private Label targetDistanceLabel;
        private Label label1;
        private ComboBox distanceTypeComboBox;
        private Label DistanceTypeLabel;
        private Label PercentLabel;
        private Label RequiredEdgePercentageLabel;
        private AdvancedNumericUpDown RequiredEdgePercentageNumericUpDown;
        private AdvancedNumericUpDown EdgeThresholdNumericUpDown;
        private Label EdgeThresholdLabel;
        private Label EdgeFilterMaxLabel;
        private Label EdgeFilterMinLabel;
        private Label EdgeTransitionLabel;
        private ComboBox EdgeTransitionComboBox;
        private Label EdgeFilterLabel;
        private TrackBar EdgeFilterTrackBar;
        /// <summary>
        /// Shows the parse and range messages beside the two numeric text boxes. It is set not to
        /// blink, and it is parented to this panel.
        /// </summary>
        private ErrorProvider errorProvider;
        private CheckBox removeSingleEdgesCheckBox;
        private CheckBox firstEdgeCheckBox;
        private Label nextToLineLabel;
        private TextBox nextToLineTextBox;
        private CheckBox nextToLineCheckBox;
        private Label label4;
        /// <summary>
        /// Starts with no function in InitializeComponent and receives one in functionChanged.
        /// DeterminePreview is called on it after most committed edits.
        /// </summary>
        private PreviewControl previewControl;
        private Label distanceLabel;

        /// <summary>
        /// Fills the distance type list before UpdateFromData so the stored DistanceType can find a
        /// matching item to select. If no function is set yet, UpdateFromData only disables the
        /// panel.
        /// </summary>
        public CalibrationCaliperControl()
        {
            InitializeComponent();
            fillDistanceTypeComboBox();
            UpdateFromData();
        }

        /// <summary>
        /// Both properties name the model type that this panel edits. Every handler casts function
        /// to that same CalibrationCaliper type.
        /// </summary>
        public override short TypeCode { get { return CalibrationCaliper.CalibrationCaliperTypeCode; } }
        public override Type FunctionType { get { return typeof(CalibrationCaliper); } }

        /// <summary>
        /// Each item carries the enum value as its Index. Selection code matches on Index, not list
        /// position, so the order here can change freely.
        /// </summary>
        private void fillDistanceTypeComboBox()
        {
            // Clearing first keeps a second call from adding the five items again.
            distanceTypeComboBox.Items.Clear();
            ComboBoxTagItem item = new ComboBoxTagItem(Resources.DMTypeAbsoluteMinimum, (int) DistanceMeasurementType.AbsoluteMinimum, (int) DistanceMeasurementType.AbsoluteMinimum);
            distanceTypeComboBox.Items.Add(item);
            item = new ComboBoxTagItem(Resources.DMTypeAbsoluteMaximum, (int) DistanceMeasurementType.AbsoluteMaximum, (int) DistanceMeasurementType.AbsoluteMaximum);
            distanceTypeComboBox.Items.Add(item);
            item = new ComboBoxTagItem(Resources.DMTypeOpeningMinimum, (int) DistanceMeasurementType.OpeningMinimum, (int) DistanceMeasurementType.OpeningMinimum);
            distanceTypeComboBox.Items.Add(item);
            item = new ComboBoxTagItem(Resources.DMTypeOpeningMaximum, (int) DistanceMeasurementType.OpeningMaximum, (int) DistanceMeasurementType.OpeningMaximum);
            distanceTypeComboBox.Items.Add(item);
            item = new ComboBoxTagItem(Resources.DMTypeAverage, (int) DistanceMeasurementType.Average, (int) DistanceMeasurementType.Average);
            distanceTypeComboBox.Items.Add(item);
        }

        /// <summary>
        /// The preview follows whatever function the panel is showing, so it always renders the
        /// current settings.
        /// </summary>
        protected override void functionChanged()
        {
            // The base hook runs first, and then the preview gets the same function reference that
            // the handlers edit.
            base.functionChanged();
            previewControl.Function = function;
        }

        private void distanceTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when nothing is selected, and the as cast also yields null for
            // an item that is not a ComboBoxTagItem. Either case leaves the model unchanged.
            ComboBoxTagItem item = distanceTypeComboBox.SelectedItem as ComboBoxTagItem;
            if (item == null)
                return;

            // UpdateFromData sets these controls from the model, which raises the change handlers.
            // Comparing with the stored value first keeps those programmatic updates from
            // committing again or rebuilding the preview.
            if ((int) (function as CalibrationCaliper).DistanceType != item.Index)
            {
                (function as CalibrationCaliper).DistanceType = (DistanceMeasurementType) item.Index;
                // The property is set before Commit, and the preview is rebuilt only after a real
                // change, so re-selecting the same entry does nothing.
                function.Commit();
                previewControl.DeterminePreview();
            }
        }

        private void EdgeTransitionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns early before any cast, so events raised while no function is set do not
            // touch the model.
            if (function == null)
                return;

            // List position 0 means BlackWhite and 1 means WhiteBlack. This order must match the
            // item order in InitializeComponent. Any other index, including -1 for no selection,
            // leaves the model untouched.
            switch (EdgeTransitionComboBox.SelectedIndex)
            {
                case 0:
                    if ((function as CalibrationCaliper).EdgeTransition != EdgeTransitionType.BlackWhite)
                    {
                        (function as CalibrationCaliper).EdgeTransition = EdgeTransitionType.BlackWhite;
                        function.Commit();
                        previewControl.DeterminePreview();
                    }
                    break;
                case 1:
                    if ((function as CalibrationCaliper).EdgeTransition != EdgeTransitionType.WhiteBlack)
                    {
                        (function as CalibrationCaliper).EdgeTransition = EdgeTransitionType.WhiteBlack;
                        function.Commit();
                        previewControl.DeterminePreview();
                    }
                    break;
            }
        }

        /// <summary>
        /// Scroll is raised by user moves only, so setting Value in UpdateFromData does not reach
        /// this handler.
        /// </summary>
        private void EdgeFilterTrackBar_Scroll(object sender, EventArgs e)
        {
            if (function == null)
                return;

            // TrackBar.Value is always inside Minimum..Maximum, so only values that the slider can
            // show are written back.
            if ((function as CalibrationCaliper).EdgeFilter != EdgeFilterTrackBar.Value)
            {
                (function as CalibrationCaliper).EdgeFilter = EdgeFilterTrackBar.Value;
                function.Commit();
                previewControl.DeterminePreview();
            }
        }

        private void EdgeThresholdNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // updating comes from the base class. While it is set, this handler ignores the event
            // so that programmatic value changes are not written back.
            if (function == null || updating)
                return;
            // The stored int is widened to decimal for the comparison. The cast to int on write
            // keeps only the whole part, so 12 is stored as 12.
            if ((decimal) (function as CalibrationCaliper).EdgeThreshold != EdgeThresholdNumericUpDown.Value)
            {
                (function as CalibrationCaliper).EdgeThreshold = (int) EdgeThresholdNumericUpDown.Value;
                function.Commit();
                previewControl.DeterminePreview();
            }
        }

        private void RequiredEdgePercentageNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (function == null || updating)
                return;
            // The model stores the percentage scaled by 1000, so an entry of 50 is stored as
            // 50000.
            int percent = (int) (RequiredEdgePercentageNumericUpDown.Value * 1000);
            if ((function as CalibrationCaliper).RequiredEdgePercentage != percent)
            {
                (function as CalibrationCaliper).RequiredEdgePercentage = percent;
                // This setting is committed without a call to DeterminePreview, so the preview
                // keeps its current image after the change.
                function.Commit();
            }
        }

        /// <summary>
        /// Parse errors and negative numbers keep the previous TargetDistance and only flag the
        /// box. An empty box fails to parse and shows the numbers-only error. The error is cleared
        /// before the range check, so a valid entry clears an earlier message.
        /// </summary>
        private void targetDistanceTextBox_TextChanged(object sender, EventArgs e)
        {
            // The handler is attached only to targetDistanceTextBox, so sender is that box. The as
            // cast guards against any other caller.
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                try
                {
                    // double.Parse uses the current culture, so the decimal separator follows the
                    // user's regional settings.
                    double max = double.Parse(textBox.Text);
                    errorProvider.SetError(textBox, "");
                    // The exact double comparison stops a text that matches the stored value, such
                    // as 12.5 written back by UpdateFromData, from committing again.
                    if ((function as CalibrationCaliper).TargetDistance != max)
                    {
                        // Zero is accepted; only values below zero are refused.
                        if (max >= 0)
                        {
                            (function as CalibrationCaliper).TargetDistance = max;
                            function.Commit();
                        }
                        else
                        {
                            errorProvider.SetError(textBox, Resources.OnlyPositiveNumbersError);
                        }
                    }
                }
                catch (OverflowException)
                {
                    // Malformed text and out-of-range text differ only in the message shown. In
                    // both cases TargetDistance keeps its previous value.
                    errorProvider.SetError(textBox, Resources.OnlyPositiveNumbersError);
                }
                catch (FormatException)
                {
                    errorProvider.SetError(textBox, Resources.OnlyNumbersError);
                }
                catch {}
            }
        }

        /// <summary>
        /// On leaving the box, the text is rewritten from the model, so a refused or half-typed
        /// entry falls back to the last stored value.
        /// </summary>
        private void TextBoxLeave(object sender, EventArgs e)
        {
            // Shared by both numeric text boxes, which attach it to their Leave events in
            // InitializeComponent.
            TextBox textBox = sender as TextBox;
            // Without a function there is no stored value to restore, so the typed text is left as
            // it is.
            if (textBox != null && function != null)
            {
                // The cases match the Name strings set in InitializeComponent. Renaming either
                // control without updating this switch stops its reset.
                switch (textBox.Name)
                {
                    case "targetDistanceTextBox":
                        // ToString uses the current culture, like double.Parse in the TextChanged
                        // handlers, so the restored text parses back in the same format.
                        targetDistanceTextBox.Text =
                            (function as CalibrationCaliper).TargetDistance.ToString();
                        break;
                    case "nextToLineTextBox":
                        nextToLineTextBox.Text =
                            (function as CalibrationCaliper).FilterNextToLineMaxDistance.ToString();
                        break;
                }
            }
        }

        private void firstEdgeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The as cast gives null both when no function is set and when function is another
            // type. The single guard covers both cases.
            CalibrationCaliper calibrationCaliper = function as CalibrationCaliper;
            if (calibrationCaliper == null)
                return;
            if (calibrationCaliper.FilterOnlyFirst != firstEdgeCheckBox.Checked)
            {
                calibrationCaliper.FilterOnlyFirst = firstEdgeCheckBox.Checked;
                function.Commit();
                previewControl.DeterminePreview();
            }
        }

        private void removeSingleEdgesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CalibrationCaliper calibrationCaliper = function as CalibrationCaliper;
            if (calibrationCaliper == null)
                return;
            if (calibrationCaliper.FilterRemoveSingleEdges != removeSingleEdgesCheckBox.Checked)
            {
                calibrationCaliper.FilterRemoveSingleEdges = removeSingleEdgesCheckBox.Checked;
                function.Commit();
                previewControl.DeterminePreview();
            }
        }

        private void nextToLineCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Unlike the other check box handlers, this one also updates the related controls.
            // That is why the guard returns before the enabled-state lines only when there is no
            // model.
            CalibrationCaliper calibrationCaliper = function as CalibrationCaliper;
            if (calibrationCaliper == null)
                return;
            if (calibrationCaliper.FilterNextToLine != nextToLineCheckBox.Checked)
            {
                calibrationCaliper.FilterNextToLine = nextToLineCheckBox.Checked;
                function.Commit();
                previewControl.DeterminePreview();
            }

            // The distance entry and its labels follow the check box even when the model already
            // matched, so the enabled state stays right on every path.
            nextToLineTextBox.Enabled = nextToLineCheckBox.Checked;
            nextToLineLabel.Enabled = nextToLineCheckBox.Checked;
            distanceLabel.Enabled = nextToLineCheckBox.Checked;
        }

        /// <summary>
        /// Uses the same rules as the target distance box. A valid change here also rebuilds the
        /// preview.
        /// </summary>
        private void nextToLineTextBox_TextChanged(object sender, EventArgs e)
        {
            // Reads the field directly instead of sender, so this handler works only for
            // nextToLineTextBox.
            if (nextToLineTextBox != null)
            {
                try
                {
                    // double.Parse uses the current culture here too, so 0,5 and 0.5 parse
                    // differently depending on the user's settings.
                    double max = double.Parse(nextToLineTextBox.Text);
                    errorProvider.SetError(nextToLineTextBox, "");
                    if ((function as CalibrationCaliper).FilterNextToLineMaxDistance != max)
                    {
                        if (max >= 0)
                        {
                            (function as CalibrationCaliper).FilterNextToLineMaxDistance = max;
                            function.Commit();
                            // Unlike the target distance, a changed maximum distance is shown in
                            // the preview at once.
                            previewControl.DeterminePreview();
                        }
                        else
                        {
                            errorProvider.SetError(nextToLineTextBox, Resources.OnlyPositiveNumbersError);
                        }
                    }
                }
                catch (OverflowException)
                {
                    errorProvider.SetError(nextToLineTextBox, Resources.OnlyPositiveNumbersError);
                }
                catch (FormatException)
                {
                    errorProvider.SetError(nextToLineTextBox, Resources.OnlyNumbersError);
                }
                catch {}
            }
        }

        /// <summary>
        /// Pushes every stored setting into its control. Each assignment can raise that control's
        /// change handler. Because the handler finds the model already equal, no commit follows for
        /// values that fit the control.
        /// </summary>
        protected override void UpdateFromData()
        {
            if (function == null)
            {
                // With no function, every editor is disabled instead of showing stale values.
                Enabled = false;
                return;
            }

            // Enabling the panel again undoes the disabled state set while no function was
            // attached.
            Enabled = true;

            // Every read below goes through this cast. The rest of the method assumes function is
            // a CalibrationCaliper.
            CalibrationCaliper calibrationCaliper = function as CalibrationCaliper;

            // Finds the item whose enum value equals the stored DistanceType. If none matches, the
            // current selection stays.
            for (int i = 0; i < distanceTypeComboBox.Items.Count; i++)
            {
                // The search compares the enum value stored in each item, so the combo box order
                // does not need to follow the enum order.
                ComboBoxTagItem item = distanceTypeComboBox.Items[i] as ComboBoxTagItem;
                if (item != null)
                {
                    if (item.Index == (int) calibrationCaliper.DistanceType)
                    {
                        // Setting SelectedIndex raises distanceTypeComboBox_SelectedIndexChanged.
                        // That handler finds item.Index equal to the stored DistanceType and
                        // commits nothing.
                        distanceTypeComboBox.SelectedIndex = i;
                        break;
                    }
                }
            }

            // Any transition other than BlackWhite is shown as position 1.
            if (calibrationCaliper.EdgeTransition == EdgeTransitionType.BlackWhite)
            {
                // The SelectedIndexChanged handler runs here as well. It sees BlackWhite already
                // stored and leaves the model alone.
                EdgeTransitionComboBox.SelectedIndex = 0;
            }
            else
            {
                EdgeTransitionComboBox.SelectedIndex = 1;
            }

            // Maximum is set before Value because a TrackBar throws when Value lies outside its
            // range.
            EdgeFilterTrackBar.Maximum = calibrationCaliper.EdgeFilterMax;
            // The label beside the slider shows the same maximum that the slider now uses.
            EdgeFilterMaxLabel.Text = calibrationCaliper.EdgeFilterMax.ToString();
            // Minimum comes from the resources applied in InitializeComponent. Only Maximum is
            // taken from the model.
            if (calibrationCaliper.EdgeFilter >= EdgeFilterTrackBar.Minimum && calibrationCaliper.EdgeFilter <= EdgeFilterTrackBar.Maximum)
            {
                EdgeFilterTrackBar.Value = calibrationCaliper.EdgeFilter;
            }
            else
            {
                // A stored value outside the slider range is shown at the minimum. The model is
                // not changed here, because Scroll is not raised.
                EdgeFilterTrackBar.Value = EdgeFilterTrackBar.Minimum;
            }

            // The allowed range is 1 to 255, as set in InitializeComponent.
            if (calibrationCaliper.EdgeThreshold >= EdgeThresholdNumericUpDown.Minimum && calibrationCaliper.EdgeThreshold <= EdgeThresholdNumericUpDown.Maximum)
            {
                // This assignment raises ValueChanged, and that handler skips its work while
                // updating is set.
                EdgeThresholdNumericUpDown.Value = calibrationCaliper.EdgeThreshold;
            }
            else
            {
                // A stored value of 0 or 300, for example, is shown as 1. Whether the clamped
                // value is committed depends on the updating flag.
                EdgeThresholdNumericUpDown.Value = EdgeThresholdNumericUpDown.Minimum;
            }

            // Reverses the scale by 1000 used when saving: 50000 is shown as 50. Any stored
            // remainder below 1000 is rounded away for display.
            decimal percent = (decimal) Math.Round(calibrationCaliper.RequiredEdgePercentage / 1000d);
            if (percent >= RequiredEdgePercentageNumericUpDown.Minimum && percent <= RequiredEdgePercentageNumericUpDown.Maximum)
            {
                RequiredEdgePercentageNumericUpDown.Value = percent;
            }
            else
            {
                RequiredEdgePercentageNumericUpDown.Value = RequiredEdgePercentageNumericUpDown.Minimum;
            }

            // This assignment raises targetDistanceTextBox_TextChanged, which parses the text
            // back. For ordinary values the parsed number equals the model, so nothing is
            // committed.
            targetDistanceTextBox.Text = calibrationCaliper.TargetDistance.ToString();
            // Setting Checked raises CheckedChanged only when the value actually changes. The
            // handler then finds the model equal and skips Commit.
            firstEdgeCheckBox.Checked = calibrationCaliper.FilterOnlyFirst;
            removeSingleEdgesCheckBox.Checked = calibrationCaliper.FilterRemoveSingleEdges;
            nextToLineCheckBox.Checked = calibrationCaliper.FilterNextToLine;
            // Sets the same enabled state as the check box handler, in case CheckedChanged does
            // not fire because the box already had this value.
            nextToLineTextBox.Enabled = calibrationCaliper.FilterNextToLine;
            nextToLineLabel.Enabled = calibrationCaliper.FilterNextToLine;
            distanceLabel.Enabled = calibrationCaliper.FilterNextToLine;
            // The text is set after the enabled state, so the TextChanged handler runs with the
            // controls already shown correctly.
            nextToLineTextBox.Text = calibrationCaliper.FilterNextToLineMaxDistance.ToString();
        }

        /// <summary>
        /// The standard WinForms disposal pattern: components, and with it errorProvider, is
        /// disposed only on an explicit Dispose, and the base class releases the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Disposing the container also disposes errorProvider, which was created with
                // this.components.
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the child controls, applies localized text and layout from the resource file, and
        /// wires every change handler. The EdgeTransition item order and the 1 to 255 threshold
        /// range set here are relied on by the handlers and by UpdateFromData.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalibrationCaliperControl));
            this.targetDistanceTextBox = new System.Windows.Forms.TextBox();
            this.targetDistanceLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.distanceTypeComboBox = new System.Windows.Forms.ComboBox();
            this.DistanceTypeLabel = new System.Windows.Forms.Label();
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
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.firstEdgeCheckBox = new System.Windows.Forms.CheckBox();
            this.removeSingleEdgesCheckBox = new System.Windows.Forms.CheckBox();
            this.nextToLineCheckBox = new System.Windows.Forms.CheckBox();
            this.nextToLineTextBox = new System.Windows.Forms.TextBox();
            this.nextToLineLabel = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.previewControl = new Sensor.Forms.PreviewControl();
            this.distanceLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.RequiredEdgePercentageNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EdgeThresholdNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EdgeFilterTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // targetDistanceTextBox
            // 
            resources.ApplyResources(this.targetDistanceTextBox, "targetDistanceTextBox");
            this.targetDistanceTextBox.Name = "targetDistanceTextBox";
            this.targetDistanceTextBox.TextChanged += new System.EventHandler(this.targetDistanceTextBox_TextChanged);
            this.targetDistanceTextBox.Leave += new System.EventHandler(this.TextBoxLeave);
            // 
            // targetDistanceLabel
            // 
            resources.ApplyResources(this.targetDistanceLabel, "targetDistanceLabel");
            this.targetDistanceLabel.Name = "targetDistanceLabel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // distanceTypeComboBox
            // 
            this.distanceTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.distanceTypeComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.distanceTypeComboBox, "distanceTypeComboBox");
            this.distanceTypeComboBox.Name = "distanceTypeComboBox";
            this.distanceTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.distanceTypeComboBox_SelectedIndexChanged);
            // 
            // DistanceTypeLabel
            // 
            resources.ApplyResources(this.DistanceTypeLabel, "DistanceTypeLabel");
            this.DistanceTypeLabel.Name = "DistanceTypeLabel";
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
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            // 
            // firstEdgeCheckBox
            // 
            resources.ApplyResources(this.firstEdgeCheckBox, "firstEdgeCheckBox");
            this.firstEdgeCheckBox.Name = "firstEdgeCheckBox";
            this.firstEdgeCheckBox.UseVisualStyleBackColor = true;
            this.firstEdgeCheckBox.CheckedChanged += new System.EventHandler(this.firstEdgeCheckBox_CheckedChanged);
            // 
            // removeSingleEdgesCheckBox
            // 
            resources.ApplyResources(this.removeSingleEdgesCheckBox, "removeSingleEdgesCheckBox");
            this.removeSingleEdgesCheckBox.Name = "removeSingleEdgesCheckBox";
            this.removeSingleEdgesCheckBox.UseVisualStyleBackColor = true;
            this.removeSingleEdgesCheckBox.CheckedChanged += new System.EventHandler(this.removeSingleEdgesCheckBox_CheckedChanged);
            // 
            // nextToLineCheckBox
            // 
            resources.ApplyResources(this.nextToLineCheckBox, "nextToLineCheckBox");
            this.nextToLineCheckBox.Name = "nextToLineCheckBox";
            this.nextToLineCheckBox.UseVisualStyleBackColor = true;
            this.nextToLineCheckBox.CheckedChanged += new System.EventHandler(this.nextToLineCheckBox_CheckedChanged);
            // 
            // nextToLineTextBox
            // 
            resources.ApplyResources(this.nextToLineTextBox, "nextToLineTextBox");
            this.nextToLineTextBox.Name = "nextToLineTextBox";
            this.nextToLineTextBox.TextChanged += new System.EventHandler(this.nextToLineTextBox_TextChanged);
            this.nextToLineTextBox.Leave += new System.EventHandler(this.TextBoxLeave);
            // 
            // nextToLineLabel
            // 
            resources.ApplyResources(this.nextToLineLabel, "nextToLineLabel");
            this.nextToLineLabel.Name = "nextToLineLabel";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // previewControl
            // 
            this.previewControl.ExpectedNumberOfPreviews = 2;
            this.previewControl.Function = null;
            resources.ApplyResources(this.previewControl, "previewControl");
            this.previewControl.Name = "previewControl";
            // 
            // distanceLabel
            // 
            resources.ApplyResources(this.distanceLabel, "distanceLabel");
            this.distanceLabel.Name = "distanceLabel";
            // 
            // CalibrationCaliperControl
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
            this.Controls.Add(this.DistanceTypeLabel);
            this.Controls.Add(this.distanceTypeComboBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.targetDistanceTextBox);
            this.Controls.Add(this.targetDistanceLabel);
            this.Name = "CalibrationCaliperControl";
            ((System.ComponentModel.ISupportInitialize)(this.RequiredEdgePercentageNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EdgeThresholdNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EdgeFilterTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
