/*
 * A WinForms panel that edits the settings of a CalibrationEdgePosition function and shows a
 * preview. The constructor builds the controls, fills the distance-type list and then calls
 * UpdateFromData, which copies every model value into its control. Each control's handler works
 * the other way: it compares the control with the model, writes only a real change, calls Commit
 * and mostly asks the shared preview to recompute. The two numeric text boxes parse on every edit,
 * report bad input through the error provider and get their stored value back on Leave.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Foundation.Forms;

using Sensor.Core;
using static Sensor.Model.Function;
using Sensor.Model.Functions;


namespace Sensor.Forms.Functions
{
    /// <summary>
    /// A Control used to configure and view CalibrationEdgePositions.
    /// </summary>
    public class CalibrationEdgePositionControl : FunctionControl
    {
        #region Constructors

        public CalibrationEdgePositionControl()
        {
            // Creates the child controls and wires their handlers. The next two calls work on
            // those controls, so this call must come first.
            InitializeComponent();

            // The items must exist before UpdateFromData runs, because it selects the item whose
            // Index matches the stored DistanceType. With no items, nothing is selected.
            fillDistanceTypeComboBox();

            // Initialize the controls.
            UpdateFromData();
        }


        #endregion

        #region Methods


        /// <summary>
        /// Builds the three distance-type items. Each item carries resource text for display, the
        /// enum value as its tag and the enum's integer value as Index. The selection handler and
        /// UpdateFromData match on Index, not on list position, so reordering these adds does not
        /// change which type is stored.
        /// </summary>
        private void fillDistanceTypeComboBox()
        {
            // Clearing first lets the method run again without duplicating the three items.
            distanceTypeComboBox.Items.Clear();

            ComboBoxTagItem item;
            item = new ComboBoxTagItem(
                    Sensor.Properties.Resources.DMTypeOpeningMinimum, DistanceMeasurementType.OpeningMinimum, (int)DistanceMeasurementType.OpeningMinimum);
            distanceTypeComboBox.Items.Add(item);

            item = new ComboBoxTagItem(
                    Sensor.Properties.Resources.DMTypeOpeningMaximum, DistanceMeasurementType.OpeningMaximum, (int)DistanceMeasurementType.OpeningMaximum);
            distanceTypeComboBox.Items.Add(item);

            item = new ComboBoxTagItem(Sensor.Properties.Resources.DMTypeAverage, DistanceMeasurementType.Average, (int)DistanceMeasurementType.Average);
            distanceTypeComboBox.Items.Add(item);
        }

        protected override void functionChanged()
        {
            // The base handling runs before the preview is given the function, so anything it does
            // to the new function happens first.
            base.functionChanged();

            // The preview shares the function instance, so DeterminePreview reflects the values
            // just committed.
            previewControl.Function = function;
        }

        private void distanceTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBoxTagItem item = distanceTypeComboBox.SelectedItem as ComboBoxTagItem;
            // SelectedItem is null when nothing is selected, so the handler returns without
            // touching the model.
            if (item == null)
                return;

            // Index holds the enum's integer value, set when the list is filled, so it maps
            // straight back to DistanceMeasurementType. Comparing before assigning keeps
            // UpdateFromData from triggering a commit when it selects the current item.
            if ((function as CalibrationEdgePosition).DistanceType != (DistanceMeasurementType)item.Index)
            {
                (function as CalibrationEdgePosition).DistanceType = (DistanceMeasurementType)item.Index;
                function.Commit();

                // The preview is recomputed only inside the change branch, so reselecting the
                // current item costs no preview run.
                previewControl.DeterminePreview();
            }
        }

        /// <summary>
        /// Unlike the distance list, this box maps by position, using the two resource items added
        /// in InitializeComponent.
        /// </summary>
        private void EdgeTransitionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (function == null)
                return;

            // Index 0 means DarkToLight and 1 means LightToDark. This must match the order of the
            // resource items and the mapping in UpdateFromData.
            switch (EdgeTransitionComboBox.SelectedIndex)
            {
                case 0:
                    if ((function as CalibrationEdgePosition).EdgeTransition != EdgeTransitionType.DarkToLight)
                    {
                        (function as CalibrationEdgePosition).EdgeTransition = EdgeTransitionType.DarkToLight;
                        function.Commit();

                        previewControl.DeterminePreview();
                    }
                    break;

                case 1:
                    if ((function as CalibrationEdgePosition).EdgeTransition != EdgeTransitionType.LightToDark)
                    {
                        (function as CalibrationEdgePosition).EdgeTransition = EdgeTransitionType.LightToDark;
                        function.Commit();

                        previewControl.DeterminePreview();
                    }
                    break;

                // SelectedIndex is -1 when nothing is selected, which lands here, and the model is
                // left as it is.
                default:
                    break;
            }
         }

        /// <summary>
        /// Scroll is raised only by user movement, not by setting Value in code.
        /// </summary>
        private void EdgeFilterTrackBar_Scroll(object sender, EventArgs e)
        {
            // The Scroll event can fire with no function attached, and in that case nothing is
            // read from or written to the model.
            if (function == null)
                return;

            if ((function as CalibrationEdgePosition).EdgeFilter != EdgeFilterTrackBar.Value)
            {
                (function as CalibrationEdgePosition).EdgeFilter = EdgeFilterTrackBar.Value;
                function.Commit();

                previewControl.DeterminePreview();
            }
        }

        private void EdgeThresholdNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // The handler returns when no function is attached or while the updating flag is set.
            // In both cases the model is not written.
            if (function == null || updating)
                return;

            // The range is 1 to 255 in the designer. The value is stored as an int, so a
            // fractional entry is truncated.
            if ((function as CalibrationEdgePosition).EdgeThreshold != (double)EdgeThresholdNumericUpDown.Value)
            {
                (function as CalibrationEdgePosition).EdgeThreshold = (int)EdgeThresholdNumericUpDown.Value;
                function.Commit();

                previewControl.DeterminePreview();
            }
        }

        private void RequiredEdgePercentageNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // This uses the same guard as the threshold handler: no function or the updating flag
            // set means no write.
            if (function == null || updating)
                return;

            // The model stores this value scaled by 1000, and the cast truncates: 12.3456 becomes
            // 12345. UpdateFromData divides by 1000 and rounds, so the round trip keeps only whole
            // numbers.
            int newValue = (int)(RequiredEdgePercentageNumericUpDown.Value * 1000);

            // For example, a box value of 15 gives 15000. If the model already holds 15000,
            // nothing is committed. This handler commits without asking the preview to recompute.
            if ((function as CalibrationEdgePosition).RequiredEdgePercentage != newValue)
            {
                (function as CalibrationEdgePosition).RequiredEdgePercentage = newValue;
                function.Commit();
            }
        }



        /// <summary>
        /// TextChanged fires on each edit, so a value is committed as soon as the text parses.
        /// Typing 25 into an empty box commits 2 and then 25.
        /// </summary>
        private void targetDistanceTextBox_TextChanged(object sender, EventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                try
                {
                    // Double.Parse uses the current culture, matching the ToString used to fill
                    // the box. Empty or partial text throws FormatException, and an out-of-range
                    // number throws OverflowException.
                    Double value = Double.Parse(textBox.Text);
                    // The error is cleared before the range check, so a negative value sets it
                    // again below. Zero is accepted.
                    errorProvider.SetError(textBox, "");
                    // An equal value skips the commit, and its error mark has already been cleared
                    // above.
                    if ((function as CalibrationEdgePosition).TargetDistance != value)
                    {
                        // A rejected value leaves the stored distance unchanged. TextBoxLeave
                        // later restores the box to it.
                        if (value >= 0.0)
                        {
                            (function as CalibrationEdgePosition).TargetDistance = value;
                            function.Commit();
                        }
                        else
                        {
                            errorProvider.SetError(textBox, Sensor.Properties.Resources.OnlyPositiveNumbersError);
                        }
                    }
                }
                catch (OverflowException)
                {
                    errorProvider.SetError(textBox, Sensor.Properties.Resources.OnlyPositiveNumbersError);
                }
                catch (FormatException)
                {
                    // An empty box lands here, so clearing the text flags an error instead of
                    // committing zero.
                    errorProvider.SetError(textBox, Sensor.Properties.Resources.OnlyNumbersError);
                }
                catch
                {
                }
            }
        }

        // Text box under focus has changed
        private void TextBoxLeave(object sender, EventArgs e)
        {
            // Both numeric text boxes are wired to this one Leave handler in InitializeComponent,
            // so the box is identified by its Name.
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                if (function != null)
                {
                    // These strings must match the Name values set in the designer, or the box is
                    // not restored.
                    switch (textBox.Name)
                    {
                        case "targetDistanceTextBox":
                            // Rewriting the text discards any rejected entry. The TextChanged it
                            // raises parses the stored value, finds it equal and clears the error.
                            targetDistanceTextBox.Text = (function as CalibrationEdgePosition).TargetDistance.ToString();
                            break;

                        case "nextToLineTextBox":
                            // This restores the max-distance box in the same way. Its TextChanged
                            // then finds the value unchanged and clears any error.
                            nextToLineTextBox.Text = (function as CalibrationEdgePosition).FilterNextToLineMaxDistance.ToString();
                            break;

                        default:
                            break;
                    }
                }
            }
        }



        private void firstEdgeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The as cast yields null when no function or a function of another type is attached,
            // and the handler then does nothing.
            CalibrationEdgePosition pos = function as CalibrationEdgePosition;
            if (pos == null)
                return;

            // Commit and the preview refresh run only on a real change, so programmatic updates do
            // not recommit.
            if (pos.FilterOnlyFirst != firstEdgeCheckBox.Checked)
            {
                pos.FilterOnlyFirst = firstEdgeCheckBox.Checked;
                // pos and function refer to the same object, so this Commit is the same call the
                // other handlers make through function.
                pos.Commit();

                previewControl.DeterminePreview();
            }
        }

        private void removeSingleEdgesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CalibrationEdgePosition pos = function as CalibrationEdgePosition;
            if (pos == null)
                return;

            if (pos.FilterRemoveSingleEdges != removeSingleEdgesCheckBox.Checked)
            {
                pos.FilterRemoveSingleEdges = removeSingleEdgesCheckBox.Checked;
                pos.Commit();

                previewControl.DeterminePreview();
            }
        }

        private void nextToLineCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CalibrationEdgePosition pos = function as CalibrationEdgePosition;
            if (pos == null)
                return;

            if (pos.FilterNextToLine != nextToLineCheckBox.Checked)
            {
                pos.FilterNextToLine = nextToLineCheckBox.Checked;
                pos.Commit();

                previewControl.DeterminePreview();
            }

            // The dependent controls follow the check box even when the stored value already
            // matched.
            nextToLineTextBox.Enabled = nextToLineCheckBox.Checked;
            nextToLineLabel.Enabled = nextToLineCheckBox.Checked;
            distanceLabel.Enabled = nextToLineCheckBox.Checked;
        }

        /// <summary>
        /// The handler reads the field rather than the sender, unlike the target-distance handler,
        /// so it always acts on nextToLineTextBox.
        /// </summary>
        private void nextToLineTextBox_TextChanged(object sender, EventArgs e)
        {
            if (nextToLineTextBox != null)
            {
                try
                {
                    // This follows the same parse and error rules as the target distance box, but
                    // it also refreshes the preview after a commit.
                    Double value = Double.Parse(nextToLineTextBox.Text);
                    errorProvider.SetError(nextToLineTextBox, "");
                    // A stored value equal to the parsed one means no commit and no preview run.
                    if ((function as CalibrationEdgePosition).FilterNextToLineMaxDistance != value)
                    {
                        if (value >= 0.0)
                        {
                            (function as CalibrationEdgePosition).FilterNextToLineMaxDistance = value;
                            function.Commit();

                            previewControl.DeterminePreview();
                        }
                        else
                        {
                            errorProvider.SetError(nextToLineTextBox, Sensor.Properties.Resources.OnlyPositiveNumbersError);
                        }
                    }
                }
                catch (OverflowException)
                {
                    errorProvider.SetError(nextToLineTextBox, Sensor.Properties.Resources.OnlyPositiveNumbersError);
                }
                catch (FormatException)
                {
                    errorProvider.SetError(nextToLineTextBox, Sensor.Properties.Resources.OnlyNumbersError);
                }
                catch
                {
                }

            }
        }


        /// <summary>
        /// Both overrides name CalibrationEdgePosition: this one by the model's numeric type code
        /// constant, FunctionType by its runtime type.
        /// </summary>
        public override short TypeCode
        {
            get { return CalibrationEdgePosition.CalibrationEdgePositionTypeCode; }
        }

        public override Type FunctionType
        {
            get { return typeof(CalibrationEdgePosition); }
        }


        /// <summary>
        /// Sets the controls from the function's data.
        /// </summary>
        protected override void UpdateFromData()
        {
            // Without a function, the whole panel is disabled and the controls keep their previous
            // contents.
            if (function == null)
            {
                // The handlers check function themselves, so disabling the panel is what keeps an
                // empty panel from being edited.
                this.Enabled = false;
                return;
            }
            else
                this.Enabled = true;

            CalibrationEdgePosition edgePosition = function as CalibrationEdgePosition;


            // If no item matches, the previous selection stays.
            for (int i=0; i<distanceTypeComboBox.Items.Count; ++i)
            {
                // The match is on Index, not position. For a stored Average, the loop selects the
                // item whose Index equals (int)DistanceMeasurementType.Average, which is position
                // 2 in the current list.
                ComboBoxTagItem item = distanceTypeComboBox.Items[i] as ComboBoxTagItem;
                if (item != null && item.Index == (int)edgePosition.DistanceType)
                {
                    distanceTypeComboBox.SelectedIndex = i;
                    break;
                }
            }
            

            // set Edge-Transition-Combobox
            if (edgePosition.EdgeTransition == EdgeTransitionType.DarkToLight)
            {
                // Setting SelectedIndex raises the transition handler. It finds the model already
                // equal and commits nothing.
                EdgeTransitionComboBox.SelectedIndex = 0;
            }
            else
            {
                // Any transition other than DarkToLight is shown as LightToDark.
                EdgeTransitionComboBox.SelectedIndex = 1;
            }


            // set EdgeFilter should be before EdgeThreshold, 
            // as changes to this settings results in an autocorrection of the control to the initial values
            EdgeFilterTrackBar.Maximum = edgePosition.EdgeFilterMax;
            // The label shows the same maximum the track bar now enforces.
            EdgeFilterMaxLabel.Text = edgePosition.EdgeFilterMax.ToString();
            // Maximum is set before Value so that a stored filter within the new maximum is
            // accepted. Setting Value in code raises ValueChanged rather than Scroll, so the
            // fallback to Minimum is only displayed and is not committed.
            if (edgePosition.EdgeFilter >= EdgeFilterTrackBar.Minimum && edgePosition.EdgeFilter <= EdgeFilterTrackBar.Maximum)
            {
                // Setting Value in code raises ValueChanged, not Scroll. The Scroll handler is the
                // only one wired here, so loading writes nothing back.
                EdgeFilterTrackBar.Value = edgePosition.EdgeFilter;
            }
            else
            {
                EdgeFilterTrackBar.Value = EdgeFilterTrackBar.Minimum;
            }


            // set EdgeThreshold
            if (edgePosition.EdgeThreshold >= (double)EdgeThresholdNumericUpDown.Minimum && 
                edgePosition.EdgeThreshold <= (double)EdgeThresholdNumericUpDown.Maximum)
            {
                // The range check above is what makes this conversion acceptable. Setting Value
                // outside Minimum..Maximum throws.
                EdgeThresholdNumericUpDown.Value = (decimal)edgePosition.EdgeThreshold;
            }
            else
            {
                // The fallback to Minimum (1 in the designer) is only shown; while a function is
                // being shown the handler writes nothing back.
                EdgeThresholdNumericUpDown.Value = EdgeThresholdNumericUpDown.Minimum;
            }
          

            // Set RequiredEdgePercentage
            decimal pecentage = (decimal)Math.Round(edgePosition.RequiredEdgePercentage / 1000.0);
            // Math.Round rounds halves to even by default. A stored 12500 is 12.5, which shows as
            // 12, and 13500 shows as 14. A value outside the control's range is shown as its
            // Minimum, because setting Value outside Minimum..Maximum throws.
            if (pecentage >= RequiredEdgePercentageNumericUpDown.Minimum && pecentage <= RequiredEdgePercentageNumericUpDown.Maximum)
            {
                // The value passed the range check, so assigning it cannot throw.
                RequiredEdgePercentageNumericUpDown.Value = pecentage;
            }
            else
            {
                RequiredEdgePercentageNumericUpDown.Value = RequiredEdgePercentageNumericUpDown.Minimum;
            }
         


            // Setting Text raises TextChanged. The handler parses this same value, clears any
            // error mark and finds it equal to the model, so nothing is committed.
            targetDistanceTextBox.Text = edgePosition.TargetDistance.ToString();

            // Setting Checked raises the CheckedChanged handlers. They commit only when the value
            // differs from the function, so loading causes no commit.
            firstEdgeCheckBox.Checked = edgePosition.FilterOnlyFirst;
            removeSingleEdgesCheckBox.Checked = edgePosition.FilterRemoveSingleEdges;
            nextToLineCheckBox.Checked = edgePosition.FilterNextToLine;
            nextToLineTextBox.Enabled = edgePosition.FilterNextToLine;
            nextToLineLabel.Enabled = edgePosition.FilterNextToLine;
            distanceLabel.Enabled = edgePosition.FilterNextToLine;
            // This is set after the enabled states, and its TextChanged likewise finds the stored
            // value equal and only clears the error mark.
            nextToLineTextBox.Text = edgePosition.FilterNextToLineMaxDistance.ToString();
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The container that owns the error provider. Dispose releases it together with its
        /// contents.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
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
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox targetDistanceTextBox;
        private System.Windows.Forms.Label targetDistanceLabel;
        /// <summary>
        /// This provider marks the two numeric text boxes with the resource error messages. It is
        /// created with the components container, so it goes when that container is disposed.
        /// </summary>
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.Label RequiredEdgePercentageLabel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label nextToLineLabel;
        private System.Windows.Forms.TextBox nextToLineTextBox;
        private System.Windows.Forms.CheckBox nextToLineCheckBox;
        private System.Windows.Forms.CheckBox removeSingleEdgesCheckBox;
        private System.Windows.Forms.CheckBox firstEdgeCheckBox;
        /// <summary>
        /// The preview starts with no function. functionChanged gives it one, and the handlers call
        /// DeterminePreview after committing.
        /// </summary>
        private PreviewControl previewControl;
        private System.Windows.Forms.Label distanceLabel;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose, not from finalization, and
            // the base class always runs afterwards.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and configures every child control. BeginInit and EndInit bracket the numeric
        /// boxes, track bar and error provider, and SuspendLayout and ResumeLayout batch the layout
        /// work. On the threshold box, Minimum, Maximum and Value are set before ValueChanged is
        /// wired, so that first Value does not reach the handler. The two transition items come
        /// from resources in the order that index 0 and 1 expect.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalibrationEdgePositionControl));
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
            this.label1 = new System.Windows.Forms.Label();
            this.targetDistanceTextBox = new System.Windows.Forms.TextBox();
            this.targetDistanceLabel = new System.Windows.Forms.Label();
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
            this.EdgeThresholdNumericUpDown.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.EdgeThresholdNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.EdgeThresholdNumericUpDown.Name = "EdgeThresholdNumericUpDown";
            this.EdgeThresholdNumericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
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
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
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
            // CalibrationEdgePositionControl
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
            this.Controls.Add(this.label1);
            this.Controls.Add(this.targetDistanceTextBox);
            this.Controls.Add(this.targetDistanceLabel);
            this.Name = "CalibrationEdgePositionControl";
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
