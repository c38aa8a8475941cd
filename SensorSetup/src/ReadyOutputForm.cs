/*
 * Edits a connected sensor's ready-output level and mode, its pulse length, the I/O program-change
 * permission and which digital outputs drive lighting. Load copies the sensor's values into the
 * controls, or disables editing when there is no session or sensor. The text handler validates the
 * pulse length and turns OK on or off. OK writes the values back and commits. The combo box index
 * maps one to one onto pinActivities.
 */
namespace Sensor.Forms
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using Sensor.Core;
	using Sensor.Model;
	using Sensor.Properties;
	using Sensor.Session;

	public partial class ReadyOutputForm : Form
	{
		private SessionController sessionController;

		/// <summary>
		/// Pairs a pin level with a mode so that one list entry stands for one combo box choice.
		/// Entries are matched by their field values, not by reference.
		/// </summary>
		private class ReadyPinActivityPair
		{
			private PinActivityLevel level;
			private PinActivityMode mode;

			public ReadyPinActivityPair(PinActivityLevel level, PinActivityMode mode)
			{
				this.level = level;
				this.mode = mode;
			}

			public PinActivityLevel Level
			{
				get { return level; }
				set { level = value; }
			}

			public PinActivityMode Mode
			{
				get { return mode; }
				set { mode = value; }
			}
		}

		/// <summary>
		/// The order is High/Level, Low/Level, High/Pulse, Low/Pulse. It must match the order of
		/// the four readyPinModeList items, because the selected index is used directly as a list
		/// index.
		/// </summary>
		private List<ReadyPinActivityPair> pinActivities;

		public ReadyOutputForm(SessionController sessionController)
		{
			InitializeComponent();

			pinActivities = new List<ReadyPinActivityPair>(4);
			pinActivities.Add(new ReadyPinActivityPair(PinActivityLevel.High, PinActivityMode.Level));
			pinActivities.Add(new ReadyPinActivityPair(PinActivityLevel.Low, PinActivityMode.Level));
			pinActivities.Add(new ReadyPinActivityPair(PinActivityLevel.High, PinActivityMode.Pulse));
			pinActivities.Add(new ReadyPinActivityPair(PinActivityLevel.Low, PinActivityMode.Pulse));

			this.sessionController = sessionController;
		}

		public ReadyOutputForm()
			: this(null)
		{
		}

		void ReadyOutputForm_Load(object sender, EventArgs e)
		{
			if (sessionController==null || sessionController.ConnectedSensor==null)
			{
				settingsPanel.Enabled = false;
				lightingFlowLayoutPanel.Enabled = false;
				okButton.Enabled = false;
				return;
			}

			// If the sensor reports a combination that is not in pinActivities, the lookup returns
			// -1 and the combo box is left with no selection.
			readyPinModeList.SelectedIndex = readyPinActivityPairIndexOf(new ReadyPinActivityPair(sessionController.ConnectedSensor.ReadyActivityLevel, sessionController.ConnectedSensor.ReadyActivityMode));
			// Integer division drops the remainder: a stored 2500 shows as 2, and OK writes that
			// back as 2000.
			readyImpulseLengthEdit.Text = (sessionController.ConnectedSensor.ReadyActivityPulseTime / 1000).ToString();
			
			if (sessionController.ConnectedSensor.IOProgramChangeAllowedSupported)
			{
				allowProgrammChangeCheckBox.Enabled = true;
				allowProgrammChangeCheckBox.Checked = sessionController.ConnectedSensor.IOProgramChangeAllowed;
			}
			else
			{
				// Sensors without this setting get a disabled, checked box, and OK never writes
				// the value back to them.
				allowProgrammChangeCheckBox.Enabled = false;
				allowProgrammChangeCheckBox.Checked = true;
			}

			int supportedLightingOutputs = sessionController.ConnectedSensor.SupportedLightingOutputMask;
			// The lighting panel is shown only if at least one supported bit falls inside
			// SensorGlobal.DigitalOutputBitsValue.
			bool lightingSupported = (supportedLightingOutputs & SensorGlobal.DigitalOutputBitsValue) > 0;
			lightingFlowLayoutPanel.Visible = lightingSupported;

			if (lightingSupported)
			{
				int lightingOutputs = sessionController.ConnectedSensor.LightingOutputMask;

				// One checkbox is added for each supported output bit below DigitalOutputCount.
				// Its Tag keeps the single-bit mask that OK uses to update LightingOutputMask; for
				// example, i = 2 gives mask 4.
				for(int i=0; i<sessionController.ConnectedSensor.DigitalOutputCount; i++)
				{
					int outMask = 1<<i;

					if ((supportedLightingOutputs & outMask) > 0)
					{
						CheckBox checkbox = new CheckBox();
						checkbox.Tag = outMask;
						
						// Contains is case-sensitive, so only type names that hold the lowercase
						// text get zero-based labels; all others show i + 1.
						if (this.sessionController.ConnectedSensor.TypeName.Contains("metimus"))
							checkbox.Text = string.Format(Resources.OutNameFormat2, i); //Numbering of outputs begins with 0 on Metimus
						else
							checkbox.Text = string.Format(Resources.OutNameFormat2, i+1);

						checkbox.Margin = new Padding(15, 0, 0, 0);
						checkbox.Checked = (lightingOutputs & outMask) > 0;
						checkbox.AutoSize = true;
						lightingFlowLayoutPanel.Controls.Add(checkbox);
					}
				}
			}
			
			// This check comes after the Text assignment above, whose TextChanged handler also
			// sets okButton.Enabled. Placing it here lets the user-level check decide last during
			// load, so editing stays off below Root.
			bool isAdmin = sessionController.ConnectedSensor.CurrentUserLevel >= (int)UserEntry.UserLevelType.Root;

			settingsPanel.Enabled = isAdmin;
			lightingFlowLayoutPanel.Enabled = isAdmin;
			okButton.Enabled = isAdmin;
		}
		
		/// <summary>
		/// Linear search by value over pinActivities. It returns the first matching index, or -1
		/// when no pair matches.
		/// </summary>
		private int readyPinActivityPairIndexOf(ReadyPinActivityPair pair)
		{
			for(int i = 0; i<pinActivities.Count; i++)
			{
				if (pinActivities[i].Level == pair.Level && pinActivities[i].Mode == pair.Mode)
					return i;
			}
			
			return -1;
		}
		
		void readyPinModeList_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The impulse box is editable only for pulse modes. Level modes leave its text in
			// place, and OK still parses that text.
			ReadyPinActivityPair pair = pinActivities[readyPinModeList.SelectedIndex];
			readyImpulseLengthEdit.Enabled = (pair.Mode == PinActivityMode.Pulse);
		}

		void readyImpulseLengthEdit_TextChanged(object sender, EventArgs e)
		{
			try
			{
				int value = int.Parse(readyImpulseLengthEdit.Text);
				errorProvider.SetError(readyImpulseLengthEdit, "");
				// The error is cleared first and set again outside 1..29999: 0 and 30000 are
				// rejected, 29999 is accepted. Overflow shows the same 0 to 30000 message.
				if (value<=0 || value >=30000)
					errorProvider.SetError(readyImpulseLengthEdit, String.Format(Resources.FromToIntegerError, 0, 30000));
			}
			catch (OverflowException)
			{
				errorProvider.SetError(readyImpulseLengthEdit, String.Format(Resources.FromToIntegerError, 0, 30000));
			}
			catch (FormatException)
			{
				errorProvider.SetError(readyImpulseLengthEdit, Resources.OnlyDigitsError);
			}
			catch
			{
			}
			
			// OK is enabled exactly when no error text remains on the impulse box.
			okButton.Enabled = (errorProvider.GetError(readyImpulseLengthEdit) == "");
		}
		
		void okButton_Click(object sender, EventArgs e)
		{
			if (sessionController!=null && sessionController.ConnectedSensor!=null)
			{
				ReadyPinActivityPair pair = pinActivities[readyPinModeList.SelectedIndex];
				sessionController.ConnectedSensor.ReadyActivityLevel = pair.Level;
				sessionController.ConnectedSensor.ReadyActivityMode = pair.Mode;
				
				int value = int.Parse(readyImpulseLengthEdit.Text);
				// Multiplying by 1000 reverses the division done in Load.
				sessionController.ConnectedSensor.ReadyActivityPulseTime = value * 1000;
				
				if (sessionController.ConnectedSensor.IOProgramChangeAllowedSupported)
					sessionController.ConnectedSensor.IOProgramChangeAllowed = allowProgrammChangeCheckBox.Checked;

				if (lightingFlowLayoutPanel.Visible)
				{
					// Starting from the sensor's current mask keeps bits that have no checkbox.
					// Each checkbox sets or clears only its own Tag bit; for example, mask 5 with
					// the bit-4 box unchecked gives 1.
					int lightingOutputMask = sessionController.ConnectedSensor.LightingOutputMask;
					foreach (Control c in lightingFlowLayoutPanel.Controls)
					{
						if (c is CheckBox)
						{
							int bitvalue = (int)c.Tag;

							if (((CheckBox)c).Checked)
								lightingOutputMask |= bitvalue;
							else
								lightingOutputMask &= ~bitvalue;
						}
					}

					sessionController.ConnectedSensor.LightingOutputMask = lightingOutputMask;
				}
				
				// Commit is called once, after every property above has been assigned.
				sessionController.ConnectedSensor.Commit();
			}
			
			this.Close();
		}

		private void LightingLabel_Click(object sender, EventArgs e)
		{
		}

		private void lightingFlowLayoutPanel_Paint(object sender, PaintEventArgs e)
		{
		}
	}
}
