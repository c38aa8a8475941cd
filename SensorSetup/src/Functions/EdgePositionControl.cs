/*
 * Edits the settings of an EdgePosition function through WinForms controls, in both directions.
 * Each event handler casts the base class's function to EdgePosition, writes the changed value,
 * calls Commit and, for most settings, asks previewControl to recompute its preview.
 * UpdateFromData goes the other way, copying model values into the controls and falling back to a
 * control's minimum when a stored value is out of its range. Handlers compare before writing, so
 * events raised while UpdateFromData fills the controls do not commit unchanged values. Text boxes
 * are parsed on every change, with problems shown through errorProvider, and TextBoxLeave restores
 * their text from the model.
 */
using System;
using System.Windows.Forms;

using Sensor.Core;
using Sensor.Model;
using Foundation.Forms;
using Sensor.Model.Functions;

namespace Sensor.Forms.Functions
{
	public partial class EdgePositionControl : FunctionControl
	{
		#region Constructor and Destructor

		/// <summary>
		/// The order matters: the distance combo must hold its items before UpdateFromData runs,
		/// because UpdateFromData selects an entry by matching item indexes and would find none in
		/// an empty list.
		/// </summary>
		public EdgePositionControl() : base()
		{
			InitializeComponent();
			fillDistanceTypeComboBox();
			UpdateFromData();
		}

		#endregion

		#region Properties

		public override short TypeCode { get { return Sensor.Model.Functions.EdgePosition.EdgePositionTypeCode; } }

		public override System.Type FunctionType { get { return typeof(Sensor.Model.Functions.EdgePosition); } }

		#endregion

		#region Methods

		/// <summary>
		/// Both the selection handler and UpdateFromData treat item.Index as a
		/// DistanceMeasurementType value, so each item here must map to a distinct type.
		/// </summary>
		private void fillDistanceTypeComboBox()
		{
			// Clearing first keeps a repeated call from adding each entry twice.
			this.distanceTypeComboBox.Items.Clear();

			ComboBoxTagItem item = new ComboBoxTagItem(Sensor.Properties.Resources.DMTypeMinimumDistance, 2, (int)Function.DistanceMeasurementType.Minimum);
			this.distanceTypeComboBox.Items.Add(item);

			item = new ComboBoxTagItem(Sensor.Properties.Resources.DMTypeMaximumDistance, 3, (int)Function.DistanceMeasurementType.Maximum);
			this.distanceTypeComboBox.Items.Add(item);

			item = new ComboBoxTagItem(Sensor.Properties.Resources.DMTypeAverage, 4, (int)Function.DistanceMeasurementType.Average);
			this.distanceTypeComboBox.Items.Add(item);

			item = new ComboBoxTagItem(Sensor.Properties.Resources.DMTypeAllWithinTolerance, 5, (int)Function.DistanceMeasurementType.AllWithinTolerance);
			this.distanceTypeComboBox.Items.Add(item);
		}

		protected override void functionChanged()
		{
			base.functionChanged();
			// Passes the new function on so that later DeterminePreview calls work against it.
			previewControl.Function = function;
		}

		#endregion

		#region Events

		private void distanceTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBoxTagItem item = distanceTypeComboBox.SelectedItem as ComboBoxTagItem;
			if (item == null)
				return;

			// Committing only on a real change keeps the selection made by UpdateFromData from
			// writing the same value back.
			if (((Sensor.Model.Functions.EdgePosition)function).DistanceType != (Function.DistanceMeasurementType)item.Index)
			{
				((Sensor.Model.Functions.EdgePosition)function).DistanceType = (Function.DistanceMeasurementType) item.Index;
				function.Commit();
		
				previewControl.DeterminePreview();
			}
		}

		private void EdgeTransitionComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (function == null)
				return;

			// Index 0 means LightToDark and 1 means DarkToLight, the same mapping UpdateFromData
			// uses; -1 (nothing selected) falls to default and leaves the model alone.
			switch (EdgeTransitionComboBox.SelectedIndex)
			{
				case 0:
					if (((Sensor.Model.Functions.EdgePosition)function).EdgeTransition != Function.EdgeTransitionType.LightToDark)
					{
						((Sensor.Model.Functions.EdgePosition)function).EdgeTransition = Function.EdgeTransitionType.LightToDark;
						function.Commit();

						previewControl.DeterminePreview();
					}
					break;

				case 1:
					if (((Sensor.Model.Functions.EdgePosition)function).EdgeTransition != Function.EdgeTransitionType.DarkToLight)
					{
						((Sensor.Model.Functions.EdgePosition)function).EdgeTransition = Function.EdgeTransitionType.DarkToLight;
						function.Commit();

						previewControl.DeterminePreview();
					}
					break;

				default:
					break;
			}
		}

		private void EdgeFilterTrackBar_Scroll(object sender, EventArgs e)
		{
			if (function == null)
				return;

			// Scroll is raised by mouse or keyboard moves, not when UpdateFromData assigns Value,
			// so no updating check is needed here.
			if (((Sensor.Model.Functions.EdgePosition)function).EdgeFilter != EdgeFilterTrackBar.Value)
			{
				((Sensor.Model.Functions.EdgePosition)function).EdgeFilter = EdgeFilterTrackBar.Value;
				function.Commit();

				previewControl.DeterminePreview();
			}
		}

		private void EdgeThresholdNumericUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (function == null || updating)
				return;

			// The designer limits this control to 1..255 in whole steps, so the int cast keeps the
			// value unchanged.
			if (((Sensor.Model.Functions.EdgePosition)function).EdgeThreshold != EdgeThresholdNumericUpDown.Value)
			{
				((Sensor.Model.Functions.EdgePosition)function).EdgeThreshold = (int)EdgeThresholdNumericUpDown.Value;
				function.Commit();

				previewControl.DeterminePreview();
			}
		}

		private void RequiredEdgePercentageNumericUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (function == null || updating)
				return;

			var pos = ((Sensor.Model.Functions.EdgePosition)function);

			//Convert the value to an integer - easier to compare, and more accurate
			int newValue = (int)(RequiredEdgePercentageNumericUpDown.Value * 1000);
			// The percentage is stored scaled by 1000, so 12.5 becomes 12500; UpdateFromData
			// divides by 1000 and rounds, showing 12500 back as 12 because Math.Round rounds
			// halves to even.
			if (pos.RequiredEdgePercentage != newValue)
			{
				pos.RequiredEdgePercentage = newValue;
				pos.Commit();
			}
		}

		private void nominalUpperTextBox_TextChanged(object sender, EventArgs e)
		{
			TextBox box = sender as TextBox;
			if (box != null)
			{
				try
				{
					// Empty or non-numeric text throws FormatException and shows OnlyNumbersError;
					// the model keeps its last valid value until the text parses.
					Double value = Double.Parse(box.Text);
					errorProvider.SetError(box, "");
					if (((Sensor.Model.Functions.EdgePosition)function).MaxDistance != value)
					{
						if (value >= 0)
						{
							// A valid maximum at or above the current minimum clears any order
							// error left on the lower box; a maximum below it is stored anyway and
							// flagged only when the box is left.
							if (value >= ((Sensor.Model.Functions.EdgePosition)function).MinDistance)
							{
								errorProvider.SetError(nominalLowerTextBox, "");
							}

							((Sensor.Model.Functions.EdgePosition)function).MaxDistance = value;
							function.Commit();
						}
						else
						{
							// Negative values are rejected and not written to the model.
							errorProvider.SetError(box, Sensor.Properties.Resources.OnlyPositiveNumbersError);
						}
					}
				}
				catch (OverflowException)
				{
					errorProvider.SetError(box, Sensor.Properties.Resources.OnlyPositiveNumbersError);
				}
				catch (FormatException)
				{
					errorProvider.SetError(box, Sensor.Properties.Resources.OnlyNumbersError);
				}
				catch
				{
				}
			}
		}

		private void nominalLowerTextBox_TextChanged(object sender, EventArgs e)
		{
			TextBox box = sender as TextBox;
			if (box != null)
			{
				try
				{
					// Mirrors the upper handler: a negative value is refused, and a minimum at or
					// below the current maximum clears the upper box's order error.
					Double value = Double.Parse(box.Text);
					errorProvider.SetError(box, "");
					if (((Sensor.Model.Functions.EdgePosition)function).MinDistance != value)
					{
						if (value >= 0)
						{
							if (value <= ((Sensor.Model.Functions.EdgePosition)function).MaxDistance)
							{
								errorProvider.SetError(nominalUpperTextBox, "");
							}

							((Sensor.Model.Functions.EdgePosition)function).MinDistance = value;
							function.Commit();
						}
						else
						{
							errorProvider.SetError(box, Sensor.Properties.Resources.OnlyPositiveNumbersError);
						}
					}
				}
				catch (OverflowException)
				{
					errorProvider.SetError(box, Sensor.Properties.Resources.OnlyPositiveNumbersError);
				}
				catch (FormatException)
				{
					errorProvider.SetError(box, Sensor.Properties.Resources.OnlyNumbersError);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Runs when focus leaves any of the three text boxes, telling them apart by the Name set
		/// in the designer. Rewriting the text from the model discards any unparsed input; the
		/// TextChanged this raises parses the stored value and clears the box's error, so the
		/// min/max check must come after it to leave its error visible.
		/// </summary>
		private void TextBoxLeave(object sender, EventArgs e)
		{
			TextBox box = sender as TextBox;
			if (box != null && function != null)
			{
				switch (box.Name)
				{
					case "nominalUpperTextBox":
						nominalUpperTextBox.Text = ((Sensor.Model.Functions.EdgePosition)function).MaxDistance.ToString();
						// For example, a minimum of 5 and a maximum of 3 mark the upper box with
						// ErrorUpperValue.
						if (((Sensor.Model.Functions.EdgePosition)function).MinDistance > ((Sensor.Model.Functions.EdgePosition)function).MaxDistance)
						{
							errorProvider.SetError(nominalUpperTextBox, Sensor.Properties.Resources.ErrorUpperValue);
						}
						break;
					
					case "nominalLowerTextBox":
						nominalLowerTextBox.Text = ((Sensor.Model.Functions.EdgePosition)function).MinDistance.ToString();
						if (((Sensor.Model.Functions.EdgePosition)function).MinDistance > ((Sensor.Model.Functions.EdgePosition)function).MaxDistance)
						{
							errorProvider.SetError(nominalLowerTextBox, Sensor.Properties.Resources.ErrorLowerValue);
						}
						break;

                    case "nextToLineTextBox":
                        // Only the text is restored here; this box has no paired bound to check
                        // against.
                        nextToLineTextBox.Text = ((Sensor.Model.Functions.EdgePosition)function).FilterNextToLineMaxDistance.ToString();
                        break;

					default:
						break;
				}
			}
		}

		private void firstEdgeCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			Sensor.Model.Functions.EdgePosition pos = function as Sensor.Model.Functions.EdgePosition;
			if (pos == null)
				return;

			// Setting Checked from UpdateFromData lands here too; the comparison keeps it from
			// committing an unchanged value.
			if (pos.FilterOnlyFirst != firstEdgeCheckBox.Checked)
			{
				pos.FilterOnlyFirst = firstEdgeCheckBox.Checked;
				pos.Commit();

				previewControl.DeterminePreview();
			}
		}

		private void removeSingleEdgesCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			Sensor.Model.Functions.EdgePosition pos = function as Sensor.Model.Functions.EdgePosition;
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
			Sensor.Model.Functions.EdgePosition pos = function as Sensor.Model.Functions.EdgePosition;
			if (pos == null)
				return;

			if (pos.FilterNextToLine != nextToLineCheckBox.Checked)
			{
				pos.FilterNextToLine = nextToLineCheckBox.Checked;
				pos.Commit();
				
				previewControl.DeterminePreview();
			}

			// Enable the text field for specifiying the max distance to reject
			nextToLineTextBox.Enabled = nextToLineCheckBox.Checked;
			nextToLineLabel.Enabled = nextToLineCheckBox.Checked;
			distanceLabel.Enabled = nextToLineCheckBox.Checked;
		}

		private void nextToLineTextBox_TextChanged(object sender, EventArgs e)
		{
			if (nextToLineTextBox != null)
			{
				try
				{
					Double value = Double.Parse(nextToLineTextBox.Text);
					errorProvider.SetError(nextToLineTextBox, "");
					var edge = ((Sensor.Model.Functions.EdgePosition)function);
					if (edge.FilterNextToLineMaxDistance != value)
					{
						if (value >= 0)
						{
							edge.FilterNextToLineMaxDistance = value;
							edge.Commit();

							// Unlike the min/max boxes, this setting also refreshes the preview on
							// every accepted change.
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

		#region Updating

		protected override void UpdateFromData()
		{
			// With no function loaded, the whole control is disabled so no handler can edit a
			// missing model.
			if (function == null)
			{
				this.Enabled = false;
				return;
			}
			this.Enabled = true;

			//Convenience renaming
			var pos = (function as Sensor.Model.Functions.EdgePosition);

			// When no item matches the stored DistanceType, the current selection is left as it
			// is.
			for (int i = 0; i < distanceTypeComboBox.Items.Count; i++)
			{
				ComboBoxTagItem item = distanceTypeComboBox.Items[i] as ComboBoxTagItem;
				if (item != null && item.Index == (int)pos.DistanceType)
				{
					distanceTypeComboBox.SelectedIndex = i;
					break;
				}
			}

			// Any transition other than LightToDark is shown as index 1.
			switch (pos.EdgeTransition)
			{
				case Function.EdgeTransitionType.LightToDark:
					EdgeTransitionComboBox.SelectedIndex = 0;
					break;

				default:
					EdgeTransitionComboBox.SelectedIndex = 1;
					break;
			}

			// Maximum is set before Value because TrackBar throws when Value lies outside its
			// range; with EdgeFilterMax 10 and EdgeFilter 12 the slider falls back to Minimum.
			EdgeFilterTrackBar.Maximum = pos.EdgeFilterMax;
			EdgeFilterMaxLabel.Text = pos.EdgeFilterMax.ToString();
			if (pos.EdgeFilter >= EdgeFilterTrackBar.Minimum && pos.EdgeFilter <= EdgeFilterTrackBar.Maximum)
			{
				EdgeFilterTrackBar.Value = pos.EdgeFilter;
			}
			else
			{
				EdgeFilterTrackBar.Value = EdgeFilterTrackBar.Minimum;
			}

			if (pos.EdgeThreshold >= EdgeThresholdNumericUpDown.Minimum && pos.EdgeThreshold <= EdgeThresholdNumericUpDown.Maximum)
			{
				EdgeThresholdNumericUpDown.Value = pos.EdgeThreshold;
			}
			else
			{
				EdgeThresholdNumericUpDown.Value = EdgeThresholdNumericUpDown.Minimum;
			}

			// Undoes the scaling by 1000 used when storing, so 25000 becomes 25.
			var newValue = Convert.ToDecimal(Math.Round(pos.RequiredEdgePercentage / 1000.0));
			if (newValue >= RequiredEdgePercentageNumericUpDown.Minimum && newValue <= RequiredEdgePercentageNumericUpDown.Maximum)
			{
				RequiredEdgePercentageNumericUpDown.Value = newValue;
			}
			else
			{
				RequiredEdgePercentageNumericUpDown.Value = RequiredEdgePercentageNumericUpDown.Minimum;
			}

			// Setting Text raises the TextChanged handlers; they parse the same value the model
			// holds and so do not commit.
			nominalUpperTextBox.Text = pos.MaxDistance.ToString();
			nominalLowerTextBox.Text = pos.MinDistance.ToString();

			firstEdgeCheckBox.Checked = pos.FilterOnlyFirst;
			removeSingleEdgesCheckBox.Checked = pos.FilterRemoveSingleEdges;

			// CheckedChanged fires only when the value actually changes, so the dependent controls
			// are enabled explicitly as well.
			nextToLineCheckBox.Checked = pos.FilterNextToLine;
			nextToLineTextBox.Enabled = pos.FilterNextToLine;
			nextToLineLabel.Enabled = pos.FilterNextToLine;
			distanceLabel.Enabled = pos.FilterNextToLine;
			nextToLineTextBox.Text = pos.FilterNextToLineMaxDistance.ToString();
		}

		#endregion
	}
}
