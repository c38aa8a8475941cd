/*
 * Shows the settings of an EdgeRotation function in WinForms controls and writes each user edit
 * back to that function. UpdateFromData copies the function's fields into the controls. Each
 * control's event handler writes its value back only when it differs from the function's value,
 * calls Commit, and in most cases asks the preview control to recompute. The start and end angles
 * are shown twice, in numeric boxes and on a ring control, and the two are kept in step through
 * angleTo359 and angleTo179. While the inherited updating flag is set, the numeric and angle
 * handlers return before writing anything.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Foundation;
using Foundation.Forms;
using Sensor.Core;
using Sensor.IO;
using Sensor.Model;
using Sensor.Model.Functions;

namespace Sensor.Forms.Functions
{
    /// <summary>
    /// Control showing the parameters of a EdgeRotation function.
    /// </summary>
    public partial class EdgeRotationControl : FunctionControl
    {
        public EdgeRotationControl()
        {
            InitializeComponent();
            // If no function has been assigned yet, this leaves the whole control disabled.
            UpdateFromData();
        }

        #region Properties
        /// <summary>
        /// Replacing the base implementation since this control
        /// applies to EdgeRotation functions.
        /// </summary>
        public override short TypeCode
        {
            get { return EdgeRotation.EdgeRotationTypeCode; }
        }

        public override Type FunctionType
        {
            get { return typeof(EdgeRotation); }
        }
        #endregion

        #region Overridden Methods
        protected override void functionChanged()
        {
            base.functionChanged();

            // The preview is pointed at the new function so that later DeterminePreview calls
            // render that function.
            previewControl.Function = function;
        }

        #endregion

        #region Event Handling
        private void EdgeTransitionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The handler has no updating check. When UpdateFromData sets the index to match the
            // function, the equality tests below turn that into a no-op.
            if (function == null) return; // we need a function
            
            
            // Index 0 maps to FirstWhiteFollowedByBlack and index 1 to FirstBlackFollowedByWhite.
            // This matches the order UpdateFromData uses and the two items loaded into the combo
            // box.
            switch (EdgeTransitionComboBox.SelectedIndex)
            {
                case 0:
                    if (((EdgeRotation)function).EdgeTransition != EdgeRotation.EdgeTransitionType.FirstWhiteFollowedByBlack)
                    {
                        ((EdgeRotation)function).EdgeTransition = EdgeRotation.EdgeTransitionType.FirstWhiteFollowedByBlack;
                        function.Commit();
                        previewControl.DeterminePreview();
                    }                    
                    break;
                case 1:
                    if (((EdgeRotation)function).EdgeTransition != EdgeRotation.EdgeTransitionType.FirstBlackFollowedByWhite)
                    {
                        ((EdgeRotation)function).EdgeTransition = EdgeRotation.EdgeTransitionType.FirstBlackFollowedByWhite;
                        function.Commit();
                        previewControl.DeterminePreview();
                    }
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// TrackBar raises Scroll only for user moves, not when Value is assigned in code, so
        /// UpdateFromData does not trigger a commit here.
        /// </summary>
        private void EdgeFilterTrackBar_Scroll(object sender, EventArgs e)
        {
            // change value
            if(function == null) return;

            if (((EdgeRotation)function).EdgeFilter != EdgeFilterTrackBar.Value)
            {
                ((EdgeRotation)function).EdgeFilter = EdgeFilterTrackBar.Value;
                function.Commit();
                previewControl.DeterminePreview();
            }
            
        }

        private void EdgeThresholdNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // change value
            if (function == null || updating) return;

            // The box is limited to 1 through 255, so the int cast below does not lose range.
            if (((EdgeRotation)function).EdgeThreshold != EdgeThresholdNumericUpDown.Value)
            {
                ((EdgeRotation)function).EdgeThreshold = (int)EdgeThresholdNumericUpDown.Value;
                function.Commit();
                previewControl.DeterminePreview();
            }
        }

        private void RequiredEdgePercentageNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // change value
            if (function == null || updating) return;

            // The function stores the percentage scaled by 1000 and truncated. For example, 12.5
            // becomes 12500 and 12.3456 becomes 12345.
            int percentage = (int)(RequiredEdgePercentageNumericUpDown.Value * 1000);

            if (((EdgeRotation)function).RequiredEdgePercentage != percentage)
            {
                ((EdgeRotation)function).RequiredEdgePercentage = percentage;
                function.Commit();
            }
        }

        private void firstEdgeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            var edgeRotation = function as EdgeRotation;
            if (edgeRotation == null) return;

            // Comparing before writing means that setting Checked during UpdateFromData to the
            // function's own value commits nothing.
            if (edgeRotation.FilterOnlyFirst != firstEdgeCheckBox.Checked)
            {
                edgeRotation.FilterOnlyFirst = firstEdgeCheckBox.Checked;
                edgeRotation.Commit();
                previewControl.DeterminePreview();
            }
        }

        private void removeSingleEdgesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            var edgeRotation = function as EdgeRotation;
            if (edgeRotation == null) return;

            if (edgeRotation.FilterRemoveSingleEdges != removeSingleEdgesCheckBox.Checked)
            {
                edgeRotation.FilterRemoveSingleEdges = removeSingleEdgesCheckBox.Checked;
                edgeRotation.Commit();
                previewControl.DeterminePreview();
            }
        }
        #endregion

        private void startAngleEdit_ValueChanged(object sender, EventArgs e)
        {
            // Designer limits allow -1 through 360. This wraps the value into 0 up to but not
            // including 360, so -1 becomes 359 and 360 becomes 0. Assigning Value here raises this
            // handler again with the wrapped value before the outer call continues.
            if (startAngleEdit.Value < 0) startAngleEdit.Value += 360;
            if (startAngleEdit.Value >= 360) startAngleEdit.Value -= 360;

            if (function == null || updating) return;

            var f = function as EdgeRotation;
            // Both sides are compared as float because MinAngle is stored as float, so a decimal
            // that rounds to the same float does not cause a commit.
            if ((float)f.MinAngle != (float)startAngleEdit.Value)
            {
                f.MinAngle = (float)startAngleEdit.Value;
                f.Commit();
            }

            var newvalue = angleTo179((float)startAngleEdit.Value);
            // The assignment is skipped when the ring already holds this angle, which stops the
            // ring and the box from setting each other again.
            if (angleEdit.StartAngle != newvalue)
                angleEdit.StartAngle = newvalue;
        }

        private void endAngleEdit_ValueChanged(object sender, EventArgs e)
        {
            // Wraps the value the same way as the start angle, so -1 becomes 359 and 360 becomes
            // 0.
            if (endAngleEdit.Value < 0) endAngleEdit.Value += 360;
            if (endAngleEdit.Value >= 360) endAngleEdit.Value -= 360;

            if (function == null || updating) return;

            var f = function as EdgeRotation;
            if ((float)f.MaxAngle != (float)endAngleEdit.Value)
            {
                f.MaxAngle = (float)endAngleEdit.Value;
                f.Commit();
            }

            var newvalue = angleTo179((float)endAngleEdit.Value);
            if (angleEdit.EndAngle != newvalue)
                angleEdit.EndAngle = newvalue;
        }

        private void angleEdit_StartAngleChanged(object sender, EventArgs e)
        {
            // Setting Value raises startAngleEdit_ValueChanged, which is where a drag on the ring
            // reaches the function and gets committed.
            startAngleEdit.Value = (decimal)angleTo359(angleEdit.StartAngle);
        }

        private void angleEdit_EndAngleChanged(object sender, EventArgs e)
        {
            endAngleEdit.Value = (decimal)angleTo359(angleEdit.EndAngle);
        }

        #region Update from data
        /// <summary>
        /// Read the current selected functions attributes and apply them
        /// to the GUI.
        /// </summary>
        protected override void UpdateFromData()
        {
            // A null function disables every child control and skips loading. Otherwise func must
            // be an EdgeRotation, because it is used without a null check.
            if (function == null) { this.Enabled = false; return; }
            this.Enabled = true;

            var func = function as EdgeRotation;
            
            if (func.EdgeTransition == EdgeRotation.EdgeTransitionType.FirstWhiteFollowedByBlack)
            {
                EdgeTransitionComboBox.SelectedIndex = 0;
            }
            else
            {
                EdgeTransitionComboBox.SelectedIndex = 1;
            }

            // The maximum is set before the range test so that the function's current
            // EdgeFilterMax bounds the check. A value outside the range falls back to the track
            // bar's minimum.
            EdgeFilterTrackBar.Maximum = func.EdgeFilterMax;
            EdgeFilterMaxLabel.Text = func.EdgeFilterMax.ToString();
            if ((func.EdgeFilter >= EdgeFilterTrackBar.Minimum) && (func.EdgeFilter <= EdgeFilterTrackBar.Maximum))             
            {
                EdgeFilterTrackBar.Value = func.EdgeFilter;
            }
            else
            {
                EdgeFilterTrackBar.Value = EdgeFilterTrackBar.Minimum;
            }
         
            // An out-of-range threshold shows as the minimum, 1, and is not written back while
            // updating is set.
            if ((func.EdgeThreshold >= EdgeThresholdNumericUpDown.Minimum) && (func.EdgeThreshold <= EdgeThresholdNumericUpDown.Maximum))             
            {
                EdgeThresholdNumericUpDown.Value = func.EdgeThreshold;
            }
            else
            {
                EdgeThresholdNumericUpDown.Value = EdgeThresholdNumericUpDown.Minimum;
            }

            // This reverses the scaling by 1000 and rounds to a whole number. For example, 12400
            // gives 12.4, which is shown as 12, and Math.Round sends 12500 to 12 because it rounds
            // halves to even.
            var percentage = (decimal)Math.Round(func.RequiredEdgePercentage / 1000.0);

            if ((percentage >= RequiredEdgePercentageNumericUpDown.Minimum) && (percentage <= RequiredEdgePercentageNumericUpDown.Maximum))             
            {
                RequiredEdgePercentageNumericUpDown.Value = percentage;
            }
            else
            {
                RequiredEdgePercentageNumericUpDown.Value = RequiredEdgePercentageNumericUpDown.Minimum;
            }

            // The boxes receive angleTo359 values and the ring receives angleTo179 values. This is
            // the same conversion pairing that the change handlers use in each direction.
            startAngleEdit.Value = (decimal)angleTo359((float)func.MinAngle);
            endAngleEdit.Value = (decimal)angleTo359((float)func.MaxAngle);
            angleEdit.StartAngle = angleTo179((float)func.MinAngle);
            angleEdit.EndAngle   = angleTo179((float)func.MaxAngle);

            firstEdgeCheckBox.Checked = func.FilterOnlyFirst;
            removeSingleEdgesCheckBox.Checked = func.FilterRemoveSingleEdges;
        }
        #endregion
    }
}
