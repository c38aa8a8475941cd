/*
 * Lets a user choose one calibration function for the connected sensor and shows it in an external
 * FunctionPanel, which must be assigned before a sensor connects. On connection, the combo box
 * gets a field-of-view entry, followed by entries for each supported calibration type code that
 * has a matching FunctionFactory builder or universal function. Choosing an entry builds or reuses
 * the single function held by the calibration program and passes it to the panel and to
 * SessionController.SelectedFunction. UpdateEditingControls re-selects the entry that matches that
 * function, which in turn re-raises the selection handler. Editing is enabled only for Root users
 * while live video is off.
 */
using System;
using System.Windows.Forms;
using Foundation.Forms;
using Sensor.Core;
using Sensor.Properties;
using Sensor.Model;
using Sensor.Model.Functions;
using Sensor.Session;

namespace Sensor.Forms
{
	public class CalibrationControl : SessionUserControl
	{
		private System.ComponentModel.IContainer components;
		private Button calibrateButton;
		private ComboBox functionComboBox;
		/// <summary>
		/// Panel supplied by the owner through the property. It receives the selected calibration
		/// function.
		/// </summary>
		FunctionPanel functionPanel;

        
        public CalibrationControl()
		{
			// This call is required by the Windows Forms Designer.
			InitializeComponent();

			ChangeEnableWithConncetion = false;
			// Returns at once while no session or sensor is available.
			UpdateEditingControls();
		}
		public FunctionPanel FunctionPanel
		{
			get { return functionPanel; }
			set { functionPanel = value; }
		}

		/// <summary>
		/// The list is built only when the sensor allows calibration. Otherwise it stays empty and
		/// the control and panel are disabled. Each entry carries its type code in Index. A code
		/// can appear twice if it matches both a factory builder and a universal function.
		/// </summary>
		protected override void SensorConnected()
		{
			var sensorController = SessionController.ConnectedSensor;

			functionComboBox.Items.Clear();
            if(sensorController.CalibrationAllowed)
            {
                functionComboBox.Items.Add(
                    new ComboBoxTagItem(
                        CalibrationFieldOfViewBuilder.FieldOfViewTypeName,
                        null,
                        CalibrationFieldOfView.CalibrationFieldOfViewTypeCode));

                if(sensorController != null)
                {
                    var universalFunctionsList = sensorController.UniversalFunctionsTypeList;
                    // Each inner search stops at its first match.
                    foreach(int calibrationFunctionTupeCode in sensorController.SupportedCalibrationFunctions)
                    {
                        foreach(FunctionBuilder functionBuilder in FunctionFactory.AvailableTypes)
                        {
                            if(functionBuilder.TypeCode == calibrationFunctionTupeCode)
                            {
                                functionComboBox.Items.Add(
                                    new ComboBoxTagItem(
                                        functionBuilder.TypeName,
                                        null,
                                        calibrationFunctionTupeCode));
                                break;
                            }
                        }

                        // The two universal lists are parallel: the name at position i belongs to
                        // the type code at position i.
                        for(int i = 0; i < universalFunctionsList.Length; ++i)
                        {
                            if(universalFunctionsList[i] == calibrationFunctionTupeCode)
                            {
                                functionComboBox.Items.Add(
                                    new ComboBoxTagItem(
                                        sensorController.UniversalFunctionsTypeNameList[i],
                                        null,
                                        calibrationFunctionTupeCode));
                                break;
                            }
                        }
                    }
                }
                // Selecting an entry here raises SelectedIndexChanged, which creates or loads the
                // function for the panel.
                UpdateEditingControls();
            }
            Enabled = sensorController.CalibrationAllowed;
            functionPanel.Enabled = sensorController.CalibrationAllowed;
        }

		protected override void SensorDisconnecting()
		{
			Enabled = false;
		}

		/// <summary>
		/// Clears the list and detaches the function from the panel.
		/// </summary>
		protected override void SensorDisconnected()
		{
			functionComboBox.Items.Clear();
            if(functionPanel != null)
                functionPanel.Function = null;
		}
		protected override void LiveVideoStarted()
		{
			UpdateEditingControls();
		}
		protected override void LiveVideoStopped()
		{
			UpdateEditingControls();
		}

		protected override void CurrentUserLevelChanged()
		{
			UpdateEditingControls();
		}

        /// <summary>
        /// Click handler of the calibrate button. It starts a test cycle of the function shown in
        /// the panel.
        /// </summary>
        protected void TestFunction(object sender, EventArgs e)
        {
            if (functionPanel.Function != null)
                functionPanel.Function.StartTestCycle();
        }

        /// <summary>
        /// With no session, sensor or selection, the panel is cleared. The calibration program
        /// holds at most one function. The field-of-view entry removes that function and creates a
        /// separate CalibrationFieldOfView on the active program. An entry whose code matches the
        /// existing function reuses it, and any other entry replaces it with a new one.
        /// </summary>
        private void functionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SessionController == null || SessionController.ConnectedSensor == null
                || functionComboBox.SelectedIndex == -1)
            {
                if (functionPanel != null)
                    functionPanel.Function = null;
                return;
            }

            Sensor.Model.SensorGlobal sensorController = SessionController.ConnectedSensor;
            Program calibrationProgram = sensorController.CalibrationProgram;

            ComboBoxTagItem currentItem = functionComboBox.Items[functionComboBox.SelectedIndex] as ComboBoxTagItem;
            Function function = null;
            if (currentItem != null)
            {
                if (currentItem.Index == Sensor.Model.Functions.CalibrationFieldOfView.CalibrationFieldOfViewTypeCode)
                {
                    // Calibration field of view
                    if (calibrationProgram != null && calibrationProgram.Functions.Count == 1)
                    {
                        // Removal happens only when exactly one function is present.
                        calibrationProgram.RemoveFunction(calibrationProgram.Functions[0]);
                    }

                    function = new CalibrationFieldOfView(CalibrationFieldOfView.CalibrationFieldOfViewTypeCode, sensorController.ActiveProgram);
                    function.Name = Resources.CalibrationName;
                }
                else if (calibrationProgram != null && calibrationProgram.Functions.Count > 0 && currentItem.Index == calibrationProgram.Functions[0].TypeCode)
                {
                    // Function has already been added to calibration program.
                    function = calibrationProgram.Functions[0];
                }
                else if (calibrationProgram != null)
                {
                    if (calibrationProgram.Functions.Count == 1)
                    {
                        calibrationProgram.RemoveFunction(calibrationProgram.Functions[0]);
                    }

                    // AddFunction takes the type code as a short. A null return shows an error and
                    // leaves the panel empty.
                    function = calibrationProgram.AddFunction((short)currentItem.Index, Resources.CalibrationName, null, null);
                    if (function == null)
                    {
                        ErrorBox.Show(Resources.CreateFunctionError);
                    }
                }
            }

            // function may be null here, which clears the panel.
            functionPanel.Function = function;
            UpdateEditingControls();
            // SelectedFunction darf nicht außerhalb von Calibration gesetzt bleiben, da sonst fälschlicherweise
            // davon ausgegangen wird, dass sich das Programm im Kalibrierungsmodus befindet.
            if (sensorController.CalibrationAllowed)
            {
                SessionController.SelectedFunction = function;
            }
            else
            {
                SessionController.SelectedFunction = null;
            }
        }

        /// <summary>
        /// Index 0 is the field-of-view entry, so the search for the calibration program's function
        /// starts at 1. Without a match, the first entry is selected.
        /// </summary>
        protected virtual void UpdateEditingControls()
		{
			if (SessionController == null || SessionController.ConnectedSensor == null)
				return;

			bool controlSelected = false;
			if (SessionController.ConnectedSensor.CalibrationProgram != null
				&& SessionController.ConnectedSensor.CalibrationProgram.Functions.Count > 0)
			{
				for (int i = 1; i < functionComboBox.Items.Count; i++)
				{
					ComboBoxTagItem item = functionComboBox.Items[i] as ComboBoxTagItem;
					if (item != null && SessionController.ConnectedSensor.CalibrationProgram.Functions[0].TypeCode == item.Index)
					{
						// Setting SelectedIndex to a different value raises SelectedIndexChanged,
						// which reassigns the panel's function.
						functionComboBox.SelectedIndex = i;
						controlSelected = true;
						break;
					}
				}
			}
			if (!controlSelected && functionComboBox.Items.Count > 0)
			{
				functionComboBox.SelectedIndex = 0;
			}

			// Editing requires live video off and user level Root or higher. The control and the
			// panel get the same value.
			Enabled = LiveVideoEnabled == false && SessionController.ConnectedSensor.CurrentUserLevel >= (int)UserEntry.UserLevelType.Root;
			functionPanel.Enabled = LiveVideoEnabled == false && SessionController.ConnectedSensor.CurrentUserLevel >= (int)UserEntry.UserLevelType.Root;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalibrationControl));
			this.calibrateButton = new System.Windows.Forms.Button();
			this.functionComboBox = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// calibrateButton
			// 
			resources.ApplyResources(this.calibrateButton, "calibrateButton");
			this.calibrateButton.Name = "calibrateButton";
			this.calibrateButton.UseVisualStyleBackColor = true;
			this.calibrateButton.Click += new System.EventHandler(this.TestFunction);
			// 
			// functionComboBox
			// 
			resources.ApplyResources(this.functionComboBox, "functionComboBox");
			this.functionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.functionComboBox.FormattingEnabled = true;
			this.functionComboBox.Name = "functionComboBox";
			this.functionComboBox.SelectedIndexChanged += new System.EventHandler(this.functionComboBox_SelectedIndexChanged);
			// 
			// CalibrationControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.functionComboBox);
			this.Controls.Add(this.calibrateButton);
			this.Name = "CalibrationControl";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
		}
		#endregion
    }
}
