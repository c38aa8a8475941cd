/*
 * Edits a brightness-percentage function in a form control: the constructor builds the controls
 * and fills them from the bound function through UpdateFromData, which disables the control when
 * no function is set. Lower and upper percentages typed as whole numbers are scaled by 1000,
 * checked against 0 to 100 and committed to the function on each valid text change. Leaving a box
 * rewrites it from the model and flags a lower bound above the upper. The histogram's lower value
 * feeds Threshold, and the auto-adjust button lets the function determine its own parameters
 * before the fields are refreshed.
 */
using System;
using System.Windows.Forms;

using Sensor.Core;
using Sensor.IO;
using Sensor.Model;
using Sensor.Session;
using Sensor.Model.Functions;
using Sensor.Forms;
using Sensor.Properties;

namespace Sensor.Forms.Functions
{
	public partial class BrightnessPercentageControl
		: FunctionControl
	{
		public BrightnessPercentageControl()
		{
			InitializeComponent();

			// Runs after InitializeComponent so that the controls it writes already exist.
			UpdateFromData();
		}

		public override short TypeCode
		{
			get
			{
				return BrightnessPercentage.BrightnessPercentageTypeCode;
			}
		}

		public override Type FunctionType
		{
			get
			{
				return typeof( BrightnessPercentage );
			}
		}

		#region Abstract Classes

		protected override void SearchAreaChanged( object sender, EventArgs args )
		{
			// Selects the entry whose builder type code matches the current search area; if none
			// matches, the selection is left unchanged.
			foreach ( GeometryElementDisplayReference e in searchWindowTypeComboBox.Items )
				if ( e.ElementBuilder.TypeCode == function.SearchArea.TypeCode )
				{
					searchWindowTypeComboBox.SelectedItem = e;
					break;
				}
		}

		protected override void functionChanged()
		{
			base.functionChanged();
			// Hands the new function to the histogram so both edit the same object.
			histogramControl.Function = function;
		}

		private void SearchWindowTypeComboBoxSelectedIndexChanged( object sender, System.EventArgs e )
		{
			this.SearchWindowTypeComboBoxSelectedIndexChanged( searchWindowTypeComboBox );
		}

		private void histogramControl_LowerValueChanged( object sender, EventArgs e )
		{
			// Writes nothing while updating is set or no function is bound.
			if ( function == null || updating )
				return;			
			(function as BrightnessPercentage).Threshold = histogramControl.LowerValue;
            function.Commit();
		}

		#endregion

		private void TextBoxTextChanged( object sender, System.EventArgs e )
		{
			TextBox senderTextBox = sender as TextBox;
			if ( senderTextBox == null )
				return;
			if ( this.function == null )
				return;
			try
			{
				// Empty or non-digit text raises FormatException and values beyond int range raise
				// OverflowException; both are caught below and shown on this box.
				int value = int.Parse( senderTextBox.Text );
				errorProvider.SetError( senderTextBox as Control, "" );
				switch ( senderTextBox.Name )
				{
					case "nominalUpperTextBox":
						// The box holds whole percent and the model holds thousandths, so typing
						// 45 stores 45000; the range check then allows 0 to 100000.
						value *= 1000;
						if ( ( function as BrightnessPercentage ).PercentageUpper == value )
							break;
						if ( value < 0 || value > 100000 )
							errorProvider.SetError( senderTextBox as Control, string.Format( Resources.FromToIntegerError, 0, 100 ) );
                        else
                        {

                            // Clears the lower box's error once the new upper bound is no longer
                            // below the lower one, e.g. lower 40000 with upper typed as 50.
                            if (value >= (function as BrightnessPercentage).PercentageLower)
                                errorProvider.SetError(nominalLowerTextBox, "");

                            (function as BrightnessPercentage).PercentageUpper = value;
													
	                        function.Commit();
					    }						
                        break;
					case "nominalLowerTextBox":
						value *= 1000;
						if ( ( function as BrightnessPercentage ).PercentageLower == value )
							break;
						if ( value < 0 || value > 100000 )
							errorProvider.SetError( senderTextBox as Control, string.Format( Resources.FromToIntegerError, 0, 100 ) );
						else
						{
                            // Mirrors the upper case: the upper box's error is cleared once the
                            // lower bound no longer exceeds it.
                            if (value <= (function as BrightnessPercentage).PercentageUpper)
                                errorProvider.SetError(nominalUpperTextBox, "");

							(function as BrightnessPercentage).PercentageLower = value;
							function.Commit();
						}
						break;
				}
			}
			catch ( OverflowException )
			{
				errorProvider.SetError( senderTextBox as Control, string.Format( Resources.FromToIntegerError, 0, 100 ) );
			}
			catch ( FormatException )
			{
				errorProvider.SetError( senderTextBox as Control, Resources.OnlyDigitsError );
			}
			catch
			{
			}
		}       

		private void TextBoxLeave( object sender, EventArgs e )
		{
			TextBox senderTextBox = sender as TextBox;
			if ( senderTextBox == null )
				return;
			if ( this.function == null )
				return;
			switch ( senderTextBox.Name )
			{
				case "nominalUpperTextBox":
                    // Integer division drops fractions, so a stored 45500 shows as 45, and invalid
                    // typing is replaced by the stored value.
                    nominalUpperTextBox.Text = (( function as BrightnessPercentage ).PercentageUpper / 1000).ToString();
                    if ((function as BrightnessPercentage).PercentageLower > (function as BrightnessPercentage).PercentageUpper)
                        errorProvider.SetError(nominalUpperTextBox, Resources.ErrorUpperValue);
                    break;
				case "nominalLowerTextBox":
                    nominalLowerTextBox.Text = (( function as BrightnessPercentage ).PercentageLower / 1000).ToString();
                    if ((function as BrightnessPercentage).PercentageLower > (function as BrightnessPercentage).PercentageUpper)
						errorProvider.SetError( nominalLowerTextBox, Resources.ErrorLowerValue );
					break;			
			}
		}

		private void AutoAdjustClicked( object sender, System.EventArgs e )
		{
			if ( function != null )
			{
				// Parameters are determined first, then a test cycle runs, and only afterwards are
				// the fields reloaded from the updated function.
				function.DetermineParameters();
				function.StartTestCycle();
				UpdateFromData();
			}
		}


		#region Abstract Methods

		protected override void fillGeometryElementTypesComboBoxes()
		{
			fillGeometryElementTypesComboBox( searchWindowTypeComboBox );
		}

		protected override void UpdateFromData()
		{
			if ( function == null )
			{
				this.Enabled = false;
				return;
			}

			this.Enabled = true;
			// The histogram's lower marker shows the threshold, the same value
			// histogramControl_LowerValueChanged writes back.
			histogramControl.LowerValue =  ( function as BrightnessPercentage ).Threshold;

			nominalLowerTextBox.Text = (( function as BrightnessPercentage ).PercentageLower / 1000).ToString();
			nominalUpperTextBox.Text = (( function as BrightnessPercentage ).PercentageUpper / 1000).ToString();

			foreach ( GeometryElementDisplayReference e in searchWindowTypeComboBox.Items )
				if ( e.ElementBuilder.TypeCode == function.SearchArea.TypeCode )
				{
					searchWindowTypeComboBox.SelectedItem = e;
					break;
				}
		}

		#endregion
	}
}
