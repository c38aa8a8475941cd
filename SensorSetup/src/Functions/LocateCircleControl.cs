/*
 * Binds the controls of a circle-locating editor to the LocateCircle model held by the base
 * FunctionControl. UpdateFromData copies the model into the controls and replaces out-of-range
 * values with each control's minimum. Each event handler copies one control back, writes only when
 * the value differs, then calls Commit and in most cases asks the preview to rerun. With no
 * function bound, the control is disabled and every handler returns early; the constructor's first
 * UpdateFromData call applies this.
 */
using System;
using System.Windows.Forms;
using Sensor.Model.Functions;
using Sensor.Model;
using Sensor.Core;

namespace Sensor.Forms.Functions {
	public partial class LocateCircleControl : FunctionControl {
		
		public LocateCircleControl() {
			InitializeComponent();
			UpdateFromData();
		}
		
		public override short TypeCode {
			get { return Sensor.Model.Functions.LocateCircle.LocateCircleTypeCode; }
		}
		public override Type FunctionType {
			get { return typeof(Sensor.Model.Functions.LocateCircle); }
		}
		
		/// <summary>
		/// Lets the base class take the new function first, then points the preview at it so later
		/// DeterminePreview calls work on the same object.
		/// </summary>
		protected override void functionChanged() {
			base.functionChanged();
			previewControl.Function = base.function;
		}
		
		private void EdgeTransitionComboBox_SelectedIndexChanged(object sender, EventArgs e) {
			if (base.function == null) {
				return;
			}
			
			// Index 0 maps to Binary and 1 to Mean, the same mapping UpdateFromData uses; any
			// other index changes nothing.
			switch (EdgeTransitionComboBox.SelectedIndex) {
			case 0:
				if ((base.function as Sensor.Model.Functions.LocateCircle).EdgeTransition != Function.EdgeTransitionType.Binary) {
					(base.function as Sensor.Model.Functions.LocateCircle).EdgeTransition = Function.EdgeTransitionType.Binary;
					base.function.Commit();
					previewControl.DeterminePreview();
				}
				break;
			case 1:
				if ((base.function as Sensor.Model.Functions.LocateCircle).EdgeTransition != Function.EdgeTransitionType.Mean) {
					(base.function as Sensor.Model.Functions.LocateCircle).EdgeTransition = Function.EdgeTransitionType.Mean;
					base.function.Commit();
					previewControl.DeterminePreview();
				}
				break;
			}
		}
		
		private void EdgeFilterTrackBar_Scroll(object sender, EventArgs e) {
			if (base.function == null) {
				return;
			}
			
			if ((base.function as Sensor.Model.Functions.LocateCircle).EdgeFilter != EdgeFilterTrackBar.Value) {
				(base.function as Sensor.Model.Functions.LocateCircle).EdgeFilter = EdgeFilterTrackBar.Value;
				base.function.Commit();
				previewControl.DeterminePreview();
			}
		}
		
		private void EdgeThresholdNumericUpDown_ValueChanged(object sender, EventArgs e) {
			if (base.function == null || updating) {
				return;
			}
			
			// The model holds an int and the box a decimal bounded to 1..255, so the int is
			// widened for the comparison and the box value is cast back to int when stored.
			if ((decimal)(base.function as Sensor.Model.Functions.LocateCircle).EdgeThreshold != EdgeThresholdNumericUpDown.Value) {
				(base.function as Sensor.Model.Functions.LocateCircle).EdgeThreshold = (int)EdgeThresholdNumericUpDown.Value;
				base.function.Commit();
				previewControl.DeterminePreview();
			}
		}
		
		private void RequiredEdgePercentageNumericUpDown_ValueChanged(object sender, EventArgs e) {
			if (base.function == null || updating) {
				return;
			}
			
			// The model stores the percentage scaled by 1000: a box value of 42 is stored as
			// 42000, and UpdateFromData divides by 1000 to show it again.
			int calculatedPercentage = (int)(RequiredEdgePercentageNumericUpDown.Value * 1000);
			if ((base.function as Sensor.Model.Functions.LocateCircle).RequiredEdgePercentage != calculatedPercentage) {
				(base.function as Sensor.Model.Functions.LocateCircle).RequiredEdgePercentage = calculatedPercentage;
				base.function.Commit();
			}
		}
		
		private void firstEdgeCheckBox_CheckedChanged(object sender, EventArgs e) {
			LocateCircle locateCircle = base.function as LocateCircle;
			if (locateCircle == null) {
				return;
			}
			
			// Only a real change is written, committed and previewed, so setting Checked from
			// UpdateFromData to the model's own value causes no write.
			if (locateCircle.FilterOnlyFirst != firstEdgeCheckBox.Checked) {
				locateCircle.FilterOnlyFirst = firstEdgeCheckBox.Checked;
				locateCircle.Commit();
				previewControl.DeterminePreview();
			}
		}
		
		private void removeSingleEdgesCheckBox_CheckedChanged(object sender, EventArgs e) {
			LocateCircle locateCircle = base.function as LocateCircle;
			if (locateCircle == null) {
				return;
			}
			
			if (locateCircle.FilterRemoveSingleEdges != removeSingleEdgesCheckBox.Checked) {
				locateCircle.FilterRemoveSingleEdges = removeSingleEdgesCheckBox.Checked;
				locateCircle.Commit();
				previewControl.DeterminePreview();
			}
		}
		
		protected override void UpdateFromData() {
			if (base.function == null) {
				this.Enabled = false;
				return;
			} else {
				this.Enabled = true;
			}
			
			LocateCircle locateCircle = (base.function as LocateCircle);
			
			if (locateCircle.EdgeTransition == Function.EdgeTransitionType.Binary) {
				EdgeTransitionComboBox.SelectedIndex = 0;
			} else {
				EdgeTransitionComboBox.SelectedIndex = 1;
			}
			
			// The maximum comes from the model and must be set before the range check and the
			// Value assignment below, because a TrackBar rejects a Value outside Minimum..Maximum.
			EdgeFilterTrackBar.Maximum = locateCircle.EdgeFilterMax;
			EdgeFilterMaxLabel.Text = locateCircle.EdgeFilterMax.ToString();
			
			// A stored filter outside the bar's range is shown as the minimum instead; setting
			// Value in code does not raise Scroll, so the model keeps its own value.
			if (locateCircle.EdgeFilter >= EdgeFilterTrackBar.Minimum && locateCircle.EdgeFilter <= EdgeFilterTrackBar.Maximum) {
				EdgeFilterTrackBar.Value = locateCircle.EdgeFilter;
			} else {
				EdgeFilterTrackBar.Value = EdgeFilterTrackBar.Minimum;
			}
			
			if (locateCircle.EdgeThreshold >= EdgeThresholdNumericUpDown.Minimum && locateCircle.EdgeThreshold <= EdgeThresholdNumericUpDown.Maximum) {
				EdgeThresholdNumericUpDown.Value = locateCircle.EdgeThreshold;
			} else {
				EdgeThresholdNumericUpDown.Value = EdgeThresholdNumericUpDown.Minimum;
			}
			
			// Divides by 1000 and rounds to a whole number with Math.Round's default to-even rule:
			// 42600 shows as 43 and 42500 as 42.
			decimal calculatedPercentage = Math.Round((decimal)locateCircle.RequiredEdgePercentage / 1000M);
			if (calculatedPercentage >= RequiredEdgePercentageNumericUpDown.Minimum && calculatedPercentage <= RequiredEdgePercentageNumericUpDown.Maximum) {
				RequiredEdgePercentageNumericUpDown.Value = calculatedPercentage;
			} else {
				RequiredEdgePercentageNumericUpDown.Value = RequiredEdgePercentageNumericUpDown.Minimum;
			}
			
			firstEdgeCheckBox.Checked = locateCircle.FilterOnlyFirst;
			removeSingleEdgesCheckBox.Checked = locateCircle.FilterRemoveSingleEdges;
		}
	}
}
