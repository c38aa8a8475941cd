/*
 * Binds a Corner function's edge settings to this panel's controls in both directions.
 * UpdateFromData copies the stored settings into the controls and falls back to a control's
 * minimum for any value it cannot hold. Each handler writes a changed control value back to the
 * Corner, commits it and, except for the required edge percentage, asks the preview to refresh.
 * The handlers compare against the stored value first, so control changes that only echo the
 * stored data do not trigger a commit.
 */
using System;
using System.Windows.Forms;

using Sensor.Model;
using Sensor.Model.Functions;

namespace Sensor.Forms.Functions
{
  public partial class CornerControl : FunctionControl
  {
    #region Contructors
    public CornerControl()
      : base()
    {
      InitializeComponent();

      // Runs after InitializeComponent because it writes into the controls that
      // InitializeComponent creates.
      UpdateFromData();
    }
    #endregion

    #region Properties
    public override short TypeCode
    {
      get
      {
        return Corner.CornerTypeCode;
      }
    }
    public override Type FunctionType
    {
      get
      {
        return typeof(Corner);
      }
    }
    #endregion

    protected override void functionChanged()
    {
      base.functionChanged();
      // Hands the new function to the preview, which is configured in the designer to expect two
      // previews.
      previewControl.Function = function;
    }

    #region Handlers
    private void EdgeTransitionComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (function == null)
      {
        return;
      }

      // Index 0 maps to On and index 1 to Off, matching the order in which UpdateFromData selects
      // them.
      switch (EdgeTransitionComboBox.SelectedIndex)
      {
        case 0:
          if ((function as Corner).EdgeTransition != Function.EdgeTransitionType.On)
          {
            (function as Corner).EdgeTransition = Function.EdgeTransitionType.On;
            function.Commit();
            previewControl.DeterminePreview();
          }
          break;
        case 1:
          if ((function as Corner).EdgeTransition != Function.EdgeTransitionType.Off)
          {
            (function as Corner).EdgeTransition = Function.EdgeTransitionType.Off;
            function.Commit();
            previewControl.DeterminePreview();
          }
          break;
      }
    }

    private void EdgeFilterTrackBar_Scroll(object sender, EventArgs e)
    {
      if (function == null)
      {
        return;
      }

      // This handler and the check box handlers have no updating guard. When UpdateFromData sets a
      // control, the control already matches the stored value, so this comparison skips the
      // commit.
      if ((function as Corner).EdgeFilter != EdgeFilterTrackBar.Value)
      {
        (function as Corner).EdgeFilter = EdgeFilterTrackBar.Value;
        function.Commit();
        previewControl.DeterminePreview();
      }
    }

    private void EdgeThresholdNumericUpDown_ValueChanged(object sender, EventArgs e)
    {
      // The updating flag comes from the base class and makes this handler ignore changes made
      // while the controls are being filled.
      if (function == null || updating)
      {
        return;
      }

      if ((function as Corner).EdgeThreshold != EdgeThresholdNumericUpDown.Value)
      {
        (function as Corner).EdgeThreshold = (int)EdgeThresholdNumericUpDown.Value;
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
      // The stored value is the displayed number times 1000, truncated to an int. For example, 75
      // becomes 75000.
      int val = (int)(RequiredEdgePercentageNumericUpDown.Value * 1000);
      if ((function as Corner).RequiredEdgePercentage != val)
      {
        (function as Corner).RequiredEdgePercentage = val;
        function.Commit();
      }
    }

    private void firstEdgeCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      var f = function as Corner;
      if (f == null)
      {
        return;
      }

      if (f.FilterOnlyFirst != firstEdgeCheckBox.Checked)
      {
        f.FilterOnlyFirst = firstEdgeCheckBox.Checked;
        f.Commit();
        previewControl.DeterminePreview();
      }
    }

    private void removeSingleEdgesCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      var f = function as Corner;
      if (f == null)
      {
        return;
      }

      if (f.FilterRemoveSingleEdges != removeSingleEdgesCheckBox.Checked)
      {
        f.FilterRemoveSingleEdges = removeSingleEdgesCheckBox.Checked;
        f.Commit();
        previewControl.DeterminePreview();
      }
    }
    #endregion

    /// <summary>
    /// Copy the properties of the settings object
    /// in the controls.
    /// 
    /// Note this is called when the function pointer changes, 
    /// so it is not necessary to commit the changed data back to cache 
    /// in this method as no change to settings has been made.
    /// </summary>
    protected override void UpdateFromData()
    {
      if (function == null)
      {
        Enabled = false;
        return;
      }
      Enabled = true;

      Corner c = (function as Corner);

      // If not the default, the edge transition will be off.
      if (c.EdgeTransition == Function.EdgeTransitionType.On)
      {
        EdgeTransitionComboBox.SelectedIndex = 0;
      }
      else
      {
        EdgeTransitionComboBox.SelectedIndex = 1;
      }

      // The maximum is set before the value, so the range check below uses the Corner's own limit.
      EdgeFilterTrackBar.Maximum = c.EdgeFilterMax;
      EdgeFilterMaxLabel.Text = c.EdgeFilterMax.ToString();

      // An out-of-range Value would make the TrackBar throw. Out-of-range values therefore fall
      // back to the minimum, not to the nearest bound.
      if (c.EdgeFilter >= EdgeFilterTrackBar.Minimum && c.EdgeFilter <= EdgeFilterTrackBar.Maximum)
      {
        EdgeFilterTrackBar.Value = c.EdgeFilter;
      }
      else
      {
        EdgeFilterTrackBar.Value = EdgeFilterTrackBar.Minimum;
      }

      // The designer range is 1 to 255. A stored 300 therefore shows as 1, not 255.
      if (c.EdgeThreshold >= EdgeThresholdNumericUpDown.Minimum && c.EdgeThreshold <= EdgeThresholdNumericUpDown.Maximum)
      {
        EdgeThresholdNumericUpDown.Value = c.EdgeThreshold;
      }
      else
      {
        EdgeThresholdNumericUpDown.Value = EdgeThresholdNumericUpDown.Minimum;
      }

      // Convert from database value to actual.
      decimal val = (decimal)Math.Round(((double)c.RequiredEdgePercentage) / 1000);
      // This reverses the factor of 1000 used when saving. Math.Round rounds halves to even, so
      // 75400 shows as 75 and 74500 shows as 74.
      if (val >= RequiredEdgePercentageNumericUpDown.Minimum && val <= RequiredEdgePercentageNumericUpDown.Maximum)
      {
        RequiredEdgePercentageNumericUpDown.Value = val;
      }
      else
      {
        RequiredEdgePercentageNumericUpDown.Value = RequiredEdgePercentageNumericUpDown.Minimum;
      }

      firstEdgeCheckBox.Checked = c.FilterOnlyFirst;
      removeSingleEdgesCheckBox.Checked = c.FilterRemoveSingleEdges;
    }
  }
}
