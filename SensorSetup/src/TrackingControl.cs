/*
 * Lets the user choose the tracking function of the connected sensor's active program, shows it in
 * an optional function panel and starts its test cycle. SensorConnected fills the combo box with a
 * no-tracking entry followed by the sensor's supported types. UpdateControls selects the entry
 * whose code matches the program's tracking function and sets what is enabled. Picking an entry
 * calls SetTracking, and the test button raises the cancelable Testing event before StartTestCycle
 * runs. ActiveProgramChanging and ActiveProgramChanged move the TrackingChanged subscription from
 * the old program to the new one, so changes made elsewhere also refresh the selection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

using Foundation.Forms;
using Sensor.Core;
using Sensor.Model;
using Foundation;

namespace Sensor.Forms
{
  public class TrackingControl : SessionUserControl
  {
    public TrackingControl()
    {
      InitializeComponent();

      // UpdateControls returns at once while no session controller or connected sensor is
      // available.
      UpdateControls();
    }

    #region public properties

    /// <summary>
    /// Raised before a test cycle starts; a handler that sets Cancel on the arguments stops the
    /// test.
    /// </summary>
    public event CancelableFunctionEventHandler Testing;

    protected virtual void OnTesting(CancelableFunctionEventArgs args)
    {
      if (Testing != null) Testing(this, args);
    }

    /// <summary>
    /// May stay null; every use checks for null before setting its Function or Enabled.
    /// </summary>
    public FunctionPanel FunctionPanel
    {
      get { return functionPanel; }
      set { functionPanel = value; }
    }

    #endregion

    #region connect / program handling

    protected override void SensorConnected()
    {
      SensorGlobal sensor = SessionController.ConnectedSensor;

      TrackingComboBox.Items.Clear();
      // Index 0 always holds the no-tracking entry, which is why UpdateControls scans for a match
      // starting at index 1.
      TrackingComboBox.Items.Add(new ComboBoxTagItem(Properties.Resources.TrackingControlNoTracking, null, Model.Functions.ZeroTracking.ZeroTrackingTypeCode));

      if (sensor != null)
      {
        // The sort lists entries in ascending type-code order; a code that matches both a factory
        // type and a universal function gets two entries.
        List<int> sorted = new List<int>(sensor.SupportedTrackingFunctions);
        sorted.Sort();

        IList<int> universalFunctionsTypeList = sensor.UniversalFunctionsTypeList;

        foreach (int ft in sorted)
        {
          foreach (FunctionBuilder fb in FunctionFactory.AvailableTypes)
            if (fb.TypeCode == ft)
            {
              TrackingComboBox.Items.Add(new ComboBoxTagItem(fb.TypeName, null, ft));
              break;
            }

          for (int i = 0; i < universalFunctionsTypeList.Count; i++)
            if (universalFunctionsTypeList[i] == ft)
            {
              TrackingComboBox.Items.Add(new ComboBoxTagItem(sensor.UniversalFunctionsTypeNameList[i], null, ft));
              break;
            }
        }
      }

      // Later UpdateControls calls replace this with a rule based only on user level.
      TrackingComboBox.Enabled = ((sensor != null) && (sensor.ActiveProgram != null) && (sensor.SupportedTrackingFunctions.Length != 0));
    }

    protected override void SensorDisconnected()
    {
      TrackingComboBox.SelectedIndex = -1;
      if (functionPanel != null) functionPanel.Function = null;
    }

    protected override void ActiveProgramChanging()
    {
      // Assumes a connected sensor; the handler is detached from the outgoing program so its later
      // tracking changes no longer refresh this control.
      if (SessionController.ConnectedSensor.ActiveProgram != null)
        SessionController.ConnectedSensor.ActiveProgram.TrackingChanged -= new FunctionEventHandler(trackingChanged);
    }

    protected override void ActiveProgramChanged()
    {
      if (SessionController.ConnectedSensor.ActiveProgram != null)
      {
        SessionController.ConnectedSensor.ActiveProgram.TrackingChanged += new FunctionEventHandler(trackingChanged);

        if (functionPanel != null) functionPanel.Function = SessionController.ConnectedSensor.ActiveProgram.TrackingFunction;
      }
      UpdateControls();
    }

    protected override void CurrentUserLevelChanged()
    {
      UpdateControls();
    }

    protected override void LiveVideoStarted()
    {
      UpdateControls();
    }

    protected override void LiveVideoStopped()
    {
      UpdateControls();
    }

    protected void trackingChanged(object sender, FunctionEventArgs args)
    {
      UpdateControls();
    }

    #endregion

    #region control events

    protected void TestFunction(object sender, EventArgs e)
    {
      if ((SessionController == null) || (SessionController.ConnectedSensor == null) || (!SessionController.ConnectedSensor.ActiveProgram.HasTrackingFunction)) return;

      CancelableFunctionEventArgs args = new CancelableFunctionEventArgs(SessionController.ConnectedSensor.ActiveProgram.TrackingFunction);
      OnTesting(args);
      if (args.Cancel) return;

      SessionController.ConnectedSensor.ActiveProgram.TrackingFunction.StartTestCycle();
    }

    private void TrackingComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      if ((SessionController == null) || (SessionController.ConnectedSensor == null) || (SessionController.ConnectedSensor.ActiveProgram == null))
      {
        if (functionPanel != null) functionPanel.Function = null;
        return;
      }
      if (TrackingComboBox.SelectedIndex == -1) return;

      ComboBoxTagItem item = TrackingComboBox.Items[TrackingComboBox.SelectedIndex] as ComboBoxTagItem;
      // The panel is emptied during SetTracking and then gets the program's current
      // TrackingFunction, whether or not SetTracking succeeded.
      if (functionPanel != null) functionPanel.Function = null;

      // Setting SelectedIndex from UpdateControls also raises this handler when the index changes,
      // so it calls SetTracking again with the code already shown.
      bool success = SessionController.ConnectedSensor.ActiveProgram.SetTracking((short)item.Index);
      if (functionPanel != null) functionPanel.Function = SessionController.ConnectedSensor.ActiveProgram.TrackingFunction;
      if (success)
      {
        // Only a successful change makes the new function the session's selected function and sets
        // TeachWithoutTest on it.
        SessionController.SelectedFunction = SessionController.ConnectedSensor.ActiveProgram.TrackingFunction;
        SessionController.ConnectedSensor.ActiveProgram.TrackingFunction.TeachWithoutTest = true;
      }
    }

    #endregion

    protected void UpdateControls()
    {
      if ((SessionController == null) || (SessionController.ConnectedSensor == null)) return;
      // The selector is editable only at Root level or above, while testing and the panel need
      // ProcessEdit level.
      if (SessionController.ConnectedSensor.CurrentUserLevel >= (int)UserEntry.UserLevelType.Root)
        TrackingComboBox.Enabled = true;
      else TrackingComboBox.Enabled = false;

      testButton.Enabled = ((SessionController.ConnectedSensor.ActiveProgram != null) && SessionController.ConnectedSensor.ActiveProgram.HasTrackingFunction && (SessionController.ConnectedSensor.CurrentUserLevel >= (int)UserEntry.UserLevelType.ProcessEdit));

      bool functionSet = false;
      if ((SessionController.ConnectedSensor.ActiveProgram != null) && SessionController.ConnectedSensor.ActiveProgram.HasTrackingFunction)
      {
        for (int i = 1; i < TrackingComboBox.Items.Count; i++)
        {
          ComboBoxTagItem item = TrackingComboBox.Items[i] as ComboBoxTagItem;
          if ((item != null) && (SessionController.ConnectedSensor.ActiveProgram.TrackingFunction.TypeCode == item.Index))
          {
            TrackingComboBox.SelectedIndex = i;
            functionSet = true;
            break;
          }
        }
      }
      // With no match, an unknown non-zero tracking type leaves the box blank (-1); no program, no
      // tracking function or the zero-tracking code selects index 0.
      if ((!functionSet) && (TrackingComboBox.Items.Count > 0))
          TrackingComboBox.SelectedIndex = ((SessionController.ConnectedSensor.ActiveProgram != null) && SessionController.ConnectedSensor.ActiveProgram.HasTrackingFunction
            && (SessionController.ConnectedSensor.ActiveProgram.TrackingFunction.TypeCode != Model.Functions.ZeroTracking.ZeroTrackingTypeCode)) ? -1 : 0;

      // The whole control is disabled while live video runs.
      Enabled = (!LiveVideoEnabled);
      if (functionPanel != null) functionPanel.Enabled = ((!LiveVideoEnabled) && (SessionController.ConnectedSensor.CurrentUserLevel >= (int)UserEntry.UserLevelType.ProcessEdit));
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null)) components.Dispose();
      base.Dispose(disposing);
    }

    #region Designer

    private FunctionPanel functionPanel;

    private IContainer components = null;
    private Button testButton;
    private ComboBox TrackingComboBox;

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrackingControl));
      this.testButton = new System.Windows.Forms.Button();
      this.TrackingComboBox = new System.Windows.Forms.ComboBox();
      this.SuspendLayout();
      // 
      // testButton
      // 
      resources.ApplyResources(this.testButton, "testButton");
      this.testButton.Image = global::Sensor.Properties.Resources.FunctionTest;
      this.testButton.Name = "testButton";
      this.testButton.UseVisualStyleBackColor = true;
      this.testButton.Click += new EventHandler(TestFunction);
      // 
      // TrackingComboBox
      // 
      resources.ApplyResources(this.TrackingComboBox, "TrackingComboBox");
      this.TrackingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.TrackingComboBox.Name = "TrackingComboBox";
      this.TrackingComboBox.SelectedIndexChanged += new EventHandler(this.TrackingComboBox_SelectedIndexChanged);
      // 
      // TrackingControl
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.Controls.Add(this.TrackingComboBox);
      this.Controls.Add(this.testButton);
      this.Name = "TrackingControl";
      resources.ApplyResources(this, "$this");
      this.ResumeLayout(false);

    }
    #endregion
  }
}
