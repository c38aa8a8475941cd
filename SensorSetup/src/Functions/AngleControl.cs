/*
 * Binds this panel's controls to an Angle function model in both directions. Each edit handler
 * compares the control's value with the model, and only when they differ writes it, calls Commit
 * and usually asks the preview control to recompute. UpdateFromData does the reverse: it copies
 * model values into the controls and falls back to a control's minimum when a stored value is out
 * of range. The angle range has two editors, the numeric boxes and the circle segment, converted
 * through angleTo359 and angleTo179. Each editor's change event sets the other, and equality
 * checks stop the round trip.
 */
using System;
using System.Windows.Forms;

using Foundation.Forms;

namespace Sensor.Forms.Functions
{
    public partial class AngleControl : FunctionControl
    {
        public AngleControl()
        {
            // Builds the controls before UpdateFromData fills them; if no function is assigned
            // yet, UpdateFromData disables the whole panel.
            InitializeComponent();
            UpdateFromData();
        }

        public override short TypeCode
        {
            get { return Sensor.Model.Functions.Angle.AngleTypeCode; }
        }

        public override Type FunctionType
        {
            get { return typeof(Sensor.Model.Functions.Angle); }
        }

        /// <summary>
        /// Hands the newly assigned function to the preview control so that its DeterminePreview
        /// calls work on the same model this panel edits.
        /// </summary>
        protected override void functionChanged()
        {
            base.functionChanged();

            previewControl.Function = function;
        }

        /// <summary>
        /// Combo index 0 stores the transition value cast from -1 and index 1 stores Positive;
        /// UpdateFromData uses the same mapping in reverse. Any other index changes nothing.
        /// </summary>
        private void EdgeTransitionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (function == null)
                return;

            switch (EdgeTransitionComboBox.SelectedIndex)
            {
                case 0:
                    // Returns early when the model already holds -1, so reselecting the same entry
                    // neither commits nor refreshes the preview.
                    if (((Sensor.Model.Functions.Angle) function).EdgeTransition ==
                        (Sensor.Model.Function.EdgeTransitionType) (-1))
                        return;

                    ((Sensor.Model.Functions.Angle) function).EdgeTransition =
                        (Sensor.Model.Function.EdgeTransitionType) (-1);
                    function.Commit();

                    previewControl.DeterminePreview();

                    break;

                case 1:
                    if (((Sensor.Model.Functions.Angle) function).EdgeTransition !=
                        Sensor.Model.Function.EdgeTransitionType.Positive)
                    {
                        ((Sensor.Model.Functions.Angle) function).EdgeTransition =
                            Sensor.Model.Function.EdgeTransitionType.Positive;
                        function.Commit();

                        previewControl.DeterminePreview();
                    }
                    break;
            }
        }

        private void EdgeFilterTrackBar_Scroll(object sender, EventArgs e)
        {
            if (function == null)
                return;

            // Scroll fires while dragging, so the inequality check keeps repeated ticks at the
            // same position from committing again.
            if (((Sensor.Model.Functions.Angle) function).EdgeFilter != EdgeFilterTrackBar.Value)
            {
                ((Sensor.Model.Functions.Angle) function).EdgeFilter = EdgeFilterTrackBar.Value;
                function.Commit();

                previewControl.DeterminePreview();
            }
        }

        private void EdgeThresholdNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (function == null || updating)
                return;

            // The designer limits this box to 1 to 255 with no decimal places, so the int cast
            // does not lose a fraction.
            if (((Sensor.Model.Functions.Angle) function).EdgeThreshold != EdgeThresholdNumericUpDown.Value)
            {
                ((Sensor.Model.Functions.Angle) function).EdgeThreshold = (int) EdgeThresholdNumericUpDown.Value;
                function.Commit();

                previewControl.DeterminePreview();
            }
        }

        private void RequiredEdgePercentageNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (function == null || updating)
                return;

            // The model keeps the percentage scaled by 1000. For example, 40 becomes 40000, and
            // UpdateFromData divides by 1000 to show 40 again. The int cast truncates any smaller
            // fraction.
            int val = (int) (RequiredEdgePercentageNumericUpDown.Value*1000);
            if (((Sensor.Model.Functions.Angle) function).RequiredEdgePercentage != val)
            {
                ((Sensor.Model.Functions.Angle) function).RequiredEdgePercentage = val;
                function.Commit();
            }
        }

        private void firstEdgeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The as-cast makes the handler a no-op both when no function is set and when the
            // function is not an Angle.
            Sensor.Model.Functions.Angle angle = function as Sensor.Model.Functions.Angle;
            if (angle == null)
                return;

            if (angle.FilterOnlyFirst != firstEdgeCheckBox.Checked)
            {
                angle.FilterOnlyFirst = firstEdgeCheckBox.Checked;
                angle.Commit();

                previewControl.DeterminePreview();
            }
        }

        private void removeSingleEdgesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Sensor.Model.Functions.Angle angle = function as Sensor.Model.Functions.Angle;
            if (angle == null)
                return;

            if (angle.FilterRemoveSingleEdges != removeSingleEdgesCheckBox.Checked)
            {
                angle.FilterRemoveSingleEdges = removeSingleEdgesCheckBox.Checked;
                angle.Commit();

                previewControl.DeterminePreview();
            }
        }

        private void startAngleEdit_ValueChanged(object sender, EventArgs e)
        {
            // The designer range is -1 to 361, one step past each end, so stepping past either end
            // wraps around. For example, -1 becomes 359 and 361 becomes 1. Assigning Value here
            // raises this handler again with the wrapped value, and that second run does the model
            // update.
            if (startAngleEdit.Value < 0)
                startAngleEdit.Value += 360;
            if (startAngleEdit.Value >= 360)
                startAngleEdit.Value -= 360;

            if (function == null || updating)
                return;

            Sensor.Model.Functions.Angle angle = function as Sensor.Model.Functions.Angle;

            if ((float) angle.MinAngle != (float) startAngleEdit.Value)
            {
                angle.MinAngle = (float) startAngleEdit.Value;
                angle.Commit();
            }

            // Moves the circle knob to match. Its StartAngleChanged writes angleTo359 back into
            // this box, and the box raises no further change when the value is already equal.
            float angle179 = angleTo179((float) startAngleEdit.Value);
            if (angleEdit.StartAngle != angle179)
            {
                angleEdit.StartAngle = angle179;
            }
        }

        private void endAngleEdit_ValueChanged(object sender, EventArgs e)
        {
            if (endAngleEdit.Value < 0)
                endAngleEdit.Value += 360;
            if (endAngleEdit.Value >= 360)
                endAngleEdit.Value -= 360;

            if (function == null || updating)
                return;

            Sensor.Model.Functions.Angle angle = function as Sensor.Model.Functions.Angle;

            // Same wrap and two-way sync as the start angle, but for MaxAngle and the end knob.
            if ((float) angle.MaxAngle != (float) endAngleEdit.Value)
            {
                angle.MaxAngle = (float) endAngleEdit.Value;
                angle.Commit();
            }

            float angle179 = angleTo179((float) endAngleEdit.Value);
            if (angleEdit.EndAngle != angle179)
            {
                angleEdit.EndAngle = angle179;
            }
        }

        private void angleEdit_StartAngleChanged(object sender, EventArgs e)
        {
            // A dragged knob goes into the numeric box, and that box's ValueChanged handler stores
            // it in the model and commits.
            startAngleEdit.Value = (decimal) angleTo359(angleEdit.StartAngle);
        }

        private void angleEdit_EndAngleChanged(object sender, EventArgs e)
        {
            endAngleEdit.Value = (decimal) angleTo359(angleEdit.EndAngle);
        }

        protected override void UpdateFromData()
        {
            if (function == null)
            {
                Enabled = false;
                return;
            }

            Enabled = true;

            Sensor.Model.Functions.Angle angle = function as Sensor.Model.Functions.Angle;

            if (angle.EdgeTransition == (Sensor.Model.Function.EdgeTransitionType) (-1))
            {
                EdgeTransitionComboBox.SelectedIndex = 0;
            }
            else
            {
                EdgeTransitionComboBox.SelectedIndex = 1;
            }

            // The maximum is set first so that the range check below uses the model's own filter
            // limit.
            EdgeFilterTrackBar.Maximum = angle.EdgeFilterMax;
            EdgeFilterMaxLabel.Text = angle.EdgeFilterMax.ToString();
            // Assigning a TrackBar or NumericUpDown Value outside Minimum..Maximum throws
            // ArgumentOutOfRangeException, so out-of-range stored values are shown as the minimum
            // instead.
            if (angle.EdgeFilter >= EdgeFilterTrackBar.Minimum && angle.EdgeFilter <= EdgeFilterTrackBar.Maximum)
            {
                EdgeFilterTrackBar.Value = angle.EdgeFilter;
            }
            else
            {
                EdgeFilterTrackBar.Value = EdgeFilterTrackBar.Minimum;
            }

            if (angle.EdgeThreshold >= EdgeThresholdNumericUpDown.Minimum &&
                angle.EdgeThreshold <= EdgeThresholdNumericUpDown.Maximum)
            {
                EdgeThresholdNumericUpDown.Value = angle.EdgeThreshold;
            }
            else
            {
                EdgeThresholdNumericUpDown.Value = EdgeThresholdNumericUpDown.Minimum;
            }

            // Rounds the stored value to a whole number, so 45600 shows as 46.
            var val = (decimal) Math.Round(angle.RequiredEdgePercentage/1000.0);
            if (val >= RequiredEdgePercentageNumericUpDown.Minimum &&
                val <= RequiredEdgePercentageNumericUpDown.Maximum)
            {
                RequiredEdgePercentageNumericUpDown.Value = val;
            }
            else
            {
                RequiredEdgePercentageNumericUpDown.Value = RequiredEdgePercentageNumericUpDown.Minimum;
            }

            startAngleEdit.Value = (decimal) angleTo359((float) angle.MinAngle);
            endAngleEdit.Value = (decimal) angleTo359((float) angle.MaxAngle);

            // The circle is set directly because the numeric boxes' handlers return early while
            // updating is set, so they would not forward the angles to the circle.
            angleEdit.StartAngle = angleTo179((float) angle.MinAngle);
            angleEdit.EndAngle = angleTo179((float) angle.MaxAngle);

            firstEdgeCheckBox.Checked = angle.FilterOnlyFirst;
            removeSingleEdgesCheckBox.Checked = angle.FilterRemoveSingleEdges;
        }
    }
}
