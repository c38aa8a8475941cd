/*
 * Edits the settings of a Caliper function through the designer's controls and keeps the controls
 * and the model in step. UpdateFromData copies the function's values into the controls, clamping
 * out-of-range numbers, and disables the whole control when no function is set. Each event handler
 * writes one edited value back to the Caliper and calls Commit; most also ask the preview control
 * to redetermine its preview. Handlers first compare the control with the model, so the change
 * events raised while UpdateFromData fills the controls do not commit again. Text boxes are
 * checked as they change and rewritten from the model when focus leaves them.
 */
using System;
using System.Windows.Forms;

using Sensor.Core;
using Sensor.Forms;
using Sensor.Model;
using Functions = Sensor.Model.Functions;

namespace Sensor.Forms.Functions
{
	public partial class CaliperControl : FunctionControl
	{
		public CaliperControl()
		{
			InitializeComponent();
			
			// The items must exist before UpdateFromData, which selects the entry whose Index
			// matches the model's distance type.
			fillDistanceTypeComboBox();
			
			// If no function is assigned yet, this only disables the control.
			UpdateFromData();
		}

		#region Overrides
		/// <summary>
		/// Both overrides tie this control to the Caliper function type.
		/// </summary>
		public override short TypeCode
		{
			get { return Functions::Caliper.CaliperTypeCode; }
		}
		public override Type FunctionType
		{
			get
			{
				return typeof(Functions::Caliper);
			}
		}

		/// <summary>
		/// Each item pairs a display text with a distance type and an Index. The Index, not the
		/// list position, is the value cast to and from the model's enum. For example, the second
		/// entry has Index 0 and the first has Index 1.
		/// </summary>
		private void fillDistanceTypeComboBox()
		{
			distanceTypeComboBox.Items.Clear();

			// edge pair
            Foundation.Forms.ComboBoxTagItem tagItem = new Foundation.Forms.ComboBoxTagItem(Sensor.Properties.Resources.DMTypeAbsoluteMinimum, Sensor.Model.Function.DistanceMeasurementType.edge_pair_min, 1);
			distanceTypeComboBox.Items.Add(tagItem);
            tagItem = new Foundation.Forms.ComboBoxTagItem(Sensor.Properties.Resources.DMTypeAbsoluteMaximum, Sensor.Model.Function.DistanceMeasurementType.edge_pair_max, 0);
			distanceTypeComboBox.Items.Add(tagItem);
            tagItem = new Foundation.Forms.ComboBoxTagItem(Sensor.Properties.Resources.DMTypeOpeningMinimum, Sensor.Model.Function.DistanceMeasurementType.edge_pair_opening_min, 2);
			distanceTypeComboBox.Items.Add(tagItem);
            tagItem = new Foundation.Forms.ComboBoxTagItem(Sensor.Properties.Resources.DMTypeOpeningMaximum, Sensor.Model.Function.DistanceMeasurementType.edge_pair_opening_max, 3);
			distanceTypeComboBox.Items.Add(tagItem);
            tagItem = new Foundation.Forms.ComboBoxTagItem(Sensor.Properties.Resources.DMTypeAverage, Sensor.Model.Function.DistanceMeasurementType.edge_pair_average, 4);
			distanceTypeComboBox.Items.Add(tagItem);
            tagItem = new Foundation.Forms.ComboBoxTagItem(Sensor.Properties.Resources.DMTypeAllWithinTolerance, Sensor.Model.Function.DistanceMeasurementType.edge_pair_within_tolerance, 5);
			distanceTypeComboBox.Items.Add(tagItem);
		}

        /// <summary>
        /// Hands the newly assigned function to the preview control after the base class has
        /// processed it, so previews use the same function.
        /// </summary>
        protected override void functionChanged()
        {
            base.functionChanged();
            previewControl.Function = function;
        }
        #endregion

		#region Event Handlers
		private void distanceTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
            // A missing selection, or an item that is not a ComboBoxTagItem, leaves the model
            // untouched.
            Foundation.Forms.ComboBoxTagItem item = distanceTypeComboBox.SelectedItem as Foundation.Forms.ComboBoxTagItem;
			if (item == null)
			{
				return;
			}
            // Writes only when the Index differs, so selecting the model's current type from
            // UpdateFromData commits nothing.
            if ((int)(function as Functions::Caliper).DistanceType != item.Index)
			{
                (function as Functions::Caliper).DistanceType = (Sensor.Model.Function.DistanceMeasurementType)item.Index;
				function.Commit();
                previewControl.DeterminePreview();
			}
		}

		private void EdgeTransitionComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (function == null)
			{
				return;
			}
			// Position 0 is matched against a raw model value of -1, the same test UpdateFromData
			// uses to pick position 0. Position 1 is matched against edge_polarity_positive.
			switch (EdgeTransitionComboBox.SelectedIndex)
			{
				case 0:
					{
                        if ((int)(function as Functions::Caliper).EdgeTransition != -1)
						{
                            (function as Functions::Caliper).EdgeTransition = Sensor.Model.Function.EdgeTransitionType.edge_polarity_negative;
							function.Commit();
                            previewControl.DeterminePreview();
						}
						break;
					}
				case 1:
					{
                        if ((function as Functions::Caliper).EdgeTransition != Sensor.Model.Function.EdgeTransitionType.edge_polarity_positive)
						{
                            (function as Functions::Caliper).EdgeTransition = Sensor.Model.Function.EdgeTransitionType.edge_polarity_positive;
							function.Commit();
                            previewControl.DeterminePreview();
						}
						break;
					}
			}
		}

		private void EdgeFilterTrackBar_Scroll(object sender, EventArgs e)
		{
			if (function == null)
			{
				return;
			}
			// The track bar range was set from EdgeFilterMax in UpdateFromData, so any value read
			// here lies within that range.
			if ((function as Functions::Caliper).EdgeFilter != EdgeFilterTrackBar.Value)
			{
				(function as Functions::Caliper).EdgeFilter = EdgeFilterTrackBar.Value;
				function.Commit();
                previewControl.DeterminePreview();
			}
		}
		private void EdgeThresholdNumericUpDown_ValueChanged(object sender, EventArgs e)
		{
			// Besides a missing function, this also skips while the base class's updating flag is
			// set.
			if (function == null || updating)
			{
				return;
			}
			// The designer limits this control to 1–255, so the int cast loses nothing for
			// whole-number values.
			if ((decimal)(function as Functions::Caliper).EdgeThreshold != EdgeThresholdNumericUpDown.Value)
			{
				(function as Functions::Caliper).EdgeThreshold = (int)EdgeThresholdNumericUpDown.Value;
				function.Commit();
                previewControl.DeterminePreview();
			}
		}

		private void RequiredEdgePercentageNumericUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (function == null || updating)
			{
				return;
			}
			// The model stores the percentage times 1000, truncated. For example, 12.3456 becomes
			// 12345. This setting commits without redetermining the preview.
			int percentage = (int)(RequiredEdgePercentageNumericUpDown.Value * 1000);
			if ((function as Functions::Caliper).RequiredEdgePercentage != percentage)
			{
				(function as Functions::Caliper).RequiredEdgePercentage = percentage;
				function.Commit();
			}
		}

		private void nominalUpperTextBox_TextChanged(object sender, EventArgs e)
		{
			TextBox tb = sender as TextBox;

			if (tb != null)
			{
				try
				{
					// Parses with the current culture. An empty box throws FormatException and
					// shows the numbers-only error.
					double lVal = double.Parse(tb.Text);
					errorProvider.SetError(tb, "");
					// A maximum below the minimum is still committed. TextBoxLeave flags that
					// order on leave, and the lower box's error is cleared here only once the
					// order holds again. For example, with MinDistance 5, typing 3 commits 3, and
					// leaving the box marks it with ErrorUpperValue.
					if ((function as Functions::Caliper).MaxDistance != lVal)
					{
						if (lVal >= 0)
						{
							if (lVal >= (function as Functions::Caliper).MinDistance)
							{
								errorProvider.SetError(nominalLowerTextBox, "");
							}
							(function as Functions::Caliper).MaxDistance = lVal;
							function.Commit();
						}
						else
						{
							errorProvider.SetError(tb, Sensor.Properties.Resources.OnlyPositiveNumbersError);
						}
					}
				}
				catch (OverflowException)
				{
					errorProvider.SetError(tb, Sensor.Properties.Resources.OnlyPositiveNumbersError);
				}
				catch (FormatException)
				{
					errorProvider.SetError(tb, Sensor.Properties.Resources.OnlyNumbersError);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Mirrors the upper-bound handler: a negative value is rejected, and the upper box's error
		/// is cleared once the minimum no longer exceeds the maximum. Neither bound refreshes the
		/// preview.
		/// </summary>
		private void nominalLowerTextBox_TextChanged(object sender, EventArgs e)
		{
			TextBox tb = sender as TextBox;

			if (tb != null)
			{
				try
				{
					double lVal = double.Parse(tb.Text);
					errorProvider.SetError(tb, "");
					if ((function as Functions::Caliper).MinDistance != lVal)
					{
						if (lVal >= 0)
						{
							if (lVal <= (function as Functions::Caliper).MaxDistance)
							{
								errorProvider.SetError(nominalUpperTextBox, "");
							}
							(function as Functions::Caliper).MinDistance = lVal;
							function.Commit();
						}
						else
						{
							errorProvider.SetError(tb, Sensor.Properties.Resources.OnlyPositiveNumbersError);
						}
					}
				}
				catch (OverflowException)
				{
					errorProvider.SetError(tb, Sensor.Properties.Resources.OnlyPositiveNumbersError);
				}
				catch (FormatException)
				{
					errorProvider.SetError(tb, Sensor.Properties.Resources.OnlyNumbersError);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// On leaving a box, its text is replaced by the model's value, so rejected or unparsable
		/// input is discarded. The switch matches the Name strings set in the designer, so renaming
		/// a control breaks this matching.
		/// </summary>
		private void TextBoxLeave(object sender, EventArgs e)
		{
			TextBox tb = sender as TextBox;

			if (tb != null && function != null)
			{
				switch (tb.Name)
				{
					case "nominalUpperTextBox":
						{
							nominalUpperTextBox.Text = (function as Functions::Caliper).MaxDistance.ToString();
							if ((function as Functions::Caliper).MinDistance > (function as Functions::Caliper).MaxDistance)
							{
								// Setting this error after rewriting the text keeps it visible,
								// because the rewrite's TextChanged clears the box's error first.
								errorProvider.SetError(nominalUpperTextBox, Sensor.Properties.Resources.ErrorUpperValue);
							}
							break;
						}
					case "nominalLowerTextBox":
						{
							nominalLowerTextBox.Text = (function as Functions::Caliper).MinDistance.ToString();
							if ((function as Functions::Caliper).MinDistance > (function as Functions::Caliper).MaxDistance)
							{
								errorProvider.SetError(nominalLowerTextBox, Sensor.Properties.Resources.ErrorLowerValue);
							}
							break;
						}
					case "nextToLineTextBox":
						{
							nextToLineTextBox.Text = (function as Functions::Caliper).FilterNextToLineMaxDistance.ToString();
							break;
						}
				}
			}
		}

		private void firstEdgeCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			Functions::Caliper c = function as Functions::Caliper;
			if (c == null)
			{
				return;
			}
			if (c.FilterOnlyFirst != firstEdgeCheckBox.Checked)
			{
				c.FilterOnlyFirst = firstEdgeCheckBox.Checked;
				c.Commit();
                previewControl.DeterminePreview();
			}
		}

		private void removeSingleEdgesCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			Functions::Caliper c = function as Functions::Caliper;
			if (c == null)
			{
				return;
			}
			if (c.FilterRemoveSingleEdges != removeSingleEdgesCheckBox.Checked)
			{
				c.FilterRemoveSingleEdges = removeSingleEdgesCheckBox.Checked;
				c.Commit();
                previewControl.DeterminePreview();
			}
		}
		private void nextToLineCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			Functions::Caliper c = function as Functions::Caliper;
			if (c == null)
			{
				return;
			}
			if (c.FilterNextToLine != nextToLineCheckBox.Checked)
			{
				c.FilterNextToLine = nextToLineCheckBox.Checked;
				c.Commit();
                previewControl.DeterminePreview();
			}

			// The dependent controls follow the check state even when the model already matched
			// and nothing was committed.
			nextToLineTextBox.Enabled = nextToLineCheckBox.Checked;
			nextToLineLabel.Enabled = nextToLineCheckBox.Checked;
			distanceLabel.Enabled = nextToLineCheckBox.Checked;
		}
		/// <summary>
		/// Parses and checks like the nominal boxes, but has no ordering rule. A valid edit also
		/// refreshes the preview.
		/// </summary>
		private void nextToLineTextBox_TextChanged(object sender, EventArgs e)
		{
			if (nextToLineTextBox != null)
			{
				try
				{
					double lVal = double.Parse(nextToLineTextBox.Text);
					errorProvider.SetError(nextToLineTextBox, "");
					if ((function as Functions::Caliper).FilterNextToLineMaxDistance != lVal)
					{
						if (lVal >= 0)
						{
							(function as Functions::Caliper).FilterNextToLineMaxDistance = lVal;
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

		#endregion

		protected override void UpdateFromData()
		{
			if (function == null)
			{
				// Disabling stops edits reaching the handlers, many of which cast function without
				// a null check.
				this.Enabled = false;
				return;
			}
			else
			{
				this.Enabled = true;
			}

			Functions::Caliper c = function as Functions::Caliper;

			// combobox
			for (int i = 0; i < distanceTypeComboBox.Items.Count; ++i)
			{
				Foundation.Forms.ComboBoxTagItem tg = distanceTypeComboBox.Items[i] as Foundation.Forms.ComboBoxTagItem;
				if (tg != null)
				{
					if (tg.Index == (int)c.DistanceType)
					{
						distanceTypeComboBox.SelectedIndex = i;
						break;
					}
				}
			}

			// EdgeTransition combobox
			if ((int)c.EdgeTransition == -1)
			{
				EdgeTransitionComboBox.SelectedIndex = 0;
			}
			else
			{
				EdgeTransitionComboBox.SelectedIndex = 1;
			}
			// EdgeFilter tracker
			EdgeFilterTrackBar.Maximum = c.EdgeFilterMax;
			EdgeFilterMaxLabel.Text = c.EdgeFilterMax.ToString();
			if (c.EdgeFilter >= EdgeFilterTrackBar.Minimum && c.EdgeFilter <= EdgeFilterTrackBar.Maximum)
			{
				EdgeFilterTrackBar.Value = c.EdgeFilter;
			}
			else
			{
				EdgeFilterTrackBar.Value = EdgeFilterTrackBar.Minimum;
			}
			// EdgeThreshold numericupdown
			if ((decimal)c.EdgeThreshold >= EdgeThresholdNumericUpDown.Minimum && (decimal)c.EdgeThreshold <= EdgeThresholdNumericUpDown.Maximum)
			{
				EdgeThresholdNumericUpDown.Value = (decimal)c.EdgeThreshold;
			}
			else
			{
				EdgeThresholdNumericUpDown.Value = EdgeThresholdNumericUpDown.Minimum;
			}

			// RequiredEdgePercentage numericUpDown
			decimal percentageValue = (decimal)Math.Round(c.RequiredEdgePercentage / 1000d);
			if (percentageValue >= RequiredEdgePercentageNumericUpDown.Minimum && percentageValue <= RequiredEdgePercentageNumericUpDown.Maximum)
			{
				RequiredEdgePercentageNumericUpDown.Value = percentageValue;
			}
			else
			{
				RequiredEdgePercentageNumericUpDown.Value = RequiredEdgePercentageNumericUpDown.Minimum;
			}

			// textbox
			nominalUpperTextBox.Text = (function as Functions::Caliper).MaxDistance.ToString();
			nominalLowerTextBox.Text = (function as Functions::Caliper).MinDistance.ToString();

			// checkbox
			firstEdgeCheckBox.Checked = c.FilterOnlyFirst;
			removeSingleEdgesCheckBox.Checked = c.FilterRemoveSingleEdges;
			nextToLineCheckBox.Checked = c.FilterNextToLine;
			nextToLineTextBox.Enabled = c.FilterNextToLine;
			nextToLineLabel.Enabled = c.FilterNextToLine;
			distanceLabel.Enabled = c.FilterNextToLine;

			// Filled last, after its enabled state has been set from FilterNextToLine.
			nextToLineTextBox.Text = (function as Functions::Caliper).FilterNextToLineMaxDistance.ToString();
		}
	}
}
