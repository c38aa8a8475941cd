/*
 * Shows the connected sensor's active program as a table with one row per type, and writes every
 * edit straight back to that program. The session hooks rebuild the table when the active program
 * changes, clear it on disconnect, and recheck edit rights when the user level or live video
 * changes. FillTable creates the row editors while the filling flag is set, so that loading values
 * does not write anything back. Each editor keeps its type index in Tag. A handler uses that index
 * to change one entry of the program's per-type array, assigns the array back and calls Commit. A
 * type count change rewrites all four lists and then rebuilds the table.
 */
using System;
using System.Windows.Forms;
using Sensor.Core;
using Sensor.Model;
using Sensor.Properties;

namespace Sensor.Forms
{
    /// <summary>
    /// Edits what the active program puts out for each type (sort): the digital output bit
    /// pattern, the analog output value, and whether the results and the image are saved; also the
    /// number of types and whether function values are sent on. The output columns are shown only
    /// when the sensor has digital sort outputs or analog outputs.
    /// </summary>
    public class InputOutputControl : SessionUserControl
    {
        /// <summary>
        /// True while FillTable loads values into the controls. Every change handler returns at
        /// once while it is set, so filling the table never writes to the program or commits.
        /// </summary>
        private bool filling;

        public InputOutputControl()
        {
            InitializeComponent();
        }

        #region session hooks

        protected override void ActiveProgramChanged()
        {
            FillTable();
        }

        protected override void SensorDisconnected()
        {
            ClearRows();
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

        #endregion

        private Program ActiveProgram
        {
            get
            {
                // Returns null when there is no controller or no sensor is connected.
                // UpdateControls and the two top-level handlers test for this.
                if (SessionController == null || SessionController.ConnectedSensor == null)
                    return null;
                return SessionController.ConnectedSensor.ActiveProgram;
            }
        }

        private void UpdateControls()
        {
            // Editing needs an active program, live video off and a user level of at least
            // ProcessEdit. Because && stops early, ConnectedSensor is dereferenced only after
            // ActiveProgram has shown that it is not null.
            bool canEdit = ActiveProgram != null && !LiveVideoEnabled && SessionController.ConnectedSensor.CurrentUserLevel >= (int)UserEntry.UserLevelType.ProcessEdit;
            tableLayoutPanel.Enabled = canEdit;
            typeCountNumericUpDown.Enabled = canEdit;
            sendValuesCheckBox.Enabled = canEdit;
        }

        private void ClearRows()
        {
            tableLayoutPanel.SuspendLayout();
            // Row 0 holds the column headers from the designer.
            for (int i = tableLayoutPanel.Controls.Count - 1; i >= 0; i--)
            {
                // The loop walks from the end so that RemoveAt does not shift controls it has not
                // yet visited.
                Control control = tableLayoutPanel.Controls[i];
                if (tableLayoutPanel.GetRow(control) > 0)
                {
                    tableLayoutPanel.Controls.RemoveAt(i);
                    // Each rebuild creates new editors, so the removed ones are disposed here and
                    // do not pile up.
                    control.Dispose();
                }
            }
            // After this only the header row is left.
            tableLayoutPanel.RowCount = 1;
            tableLayoutPanel.ResumeLayout();
        }

        /// <summary>
        /// One row per type, type 0 being the no-type row. The editors carry their type in Tag.
        /// </summary>
        private void FillTable()
        {
            // Clearing first lets FillTable run again safely, for example after the type count
            // changes.
            ClearRows();
            Program program = ActiveProgram;
            if (program == null)
                return;
            SensorGlobal sensor = SessionController.ConnectedSensor;

            // Set before the type count and the check box change, since both raise their change
            // events.
            filling = true;
            int sortCount = program.SortCount;
            // The value is clamped to the designer's range of 1 to 255. A SortCount of 0 shows 1
            // but builds no rows.
            typeCountNumericUpDown.Value = Math.Max(typeCountNumericUpDown.Minimum, Math.Min(typeCountNumericUpDown.Maximum, sortCount));
            sendValuesCheckBox.Checked = program.SendValues;

            // A missing output kind hides its header and adds no editors to that column. The two
            // save columns are always built.
            bool digital = sensor.DigitalOutputSortCount > 0;
            bool analog = sensor.AnalogOutputCount > 0;
            outputsHeaderLabel.Visible = digital;
            analogHeaderLabel.Visible = analog;

            // Each array is read once and indexed by type, so each must hold at least sortCount
            // entries.
            int[] patterns = program.SortBitPatterns;
            int[] analogValues = program.SortAnalogValues;
            bool[] saveResults = program.SortSaveResults;
            bool[] saveImage = program.SortSaveImage;

            tableLayoutPanel.SuspendLayout();
            // One extra row for the headers. With sortCount 3, types 0 to 2 fill rows 1 to 3.
            tableLayoutPanel.RowCount = sortCount + 1;
            for (int type = 0; type < sortCount; type++)
            {
                int row = type + 1;
                Label typeLabel = new Label();
                typeLabel.AutoSize = true;
                typeLabel.Anchor = AnchorStyles.Left;
                typeLabel.Text = type == 0 ? Resources.NoType : type.ToString();
                tableLayoutPanel.Controls.Add(typeLabel, 0, row);

                // With 3 sort outputs the pattern range is 0 to (1 << 3) - 1 = 7. ValueChanged is
                // attached after CreateNumericUpDown has set the first Value.
                if (digital)
                {
                    // The pattern sets the sort outputs, one bit each.
                    NumericUpDown pattern = CreateNumericUpDown(type, 0, (1 << sensor.DigitalOutputSortCount) - 1, patterns[type]);
                    pattern.ValueChanged += pattern_ValueChanged;
                    tableLayoutPanel.Controls.Add(pattern, 1, row);
                }
                if (analog)
                {
                    NumericUpDown analogValue = CreateNumericUpDown(type, sensor.AnalogOutputMinimum, sensor.AnalogOutputMaximum, analogValues[type]);
                    analogValue.ValueChanged += analogValue_ValueChanged;
                    tableLayoutPanel.Controls.Add(analogValue, 2, row);
                }
                // CreateCheckBox sets Checked before it attaches the handler.
                tableLayoutPanel.Controls.Add(CreateCheckBox(type, saveResults[type], saveResults_CheckedChanged), 3, row);
                tableLayoutPanel.Controls.Add(CreateCheckBox(type, saveImage[type], saveImage_CheckedChanged), 4, row);
            }
            tableLayoutPanel.ResumeLayout();
            // Cleared only after every row exists. UpdateControls then applies the edit rights to
            // the new rows.
            filling = false;
            UpdateControls();
        }

        private static NumericUpDown CreateNumericUpDown(int type, int minimum, int maximum, int value)
        {
            NumericUpDown editor = new NumericUpDown();
            editor.Tag = type;
            editor.Width = 70;
            editor.Minimum = minimum;
            // If the sensor reports a maximum below the minimum, the range shrinks to that single
            // value. A stored value outside the range is shown clamped; for example, 300 with a
            // range of 0 to 255 shows 255. The clamped value is not written back, because no
            // ValueChanged handler is attached yet.
            editor.Maximum = Math.Max(minimum, maximum);
            editor.Value = Math.Max(editor.Minimum, Math.Min(editor.Maximum, value));
            editor.Leave += numericUpDown_Leave;
            return editor;
        }

        /// <summary>
        /// Mono's NumericUpDown counts the first change typed after it set its own text to the
        /// same text as no edit, and leaving it with Tab then keeps the number on screen without
        /// setting Value; the typed number is taken here.
        /// </summary>
        private static void numericUpDown_Leave(object sender, EventArgs e)
        {
            NumericUpDown editor = (NumericUpDown)sender;
            decimal typed;
            // Text that does not parse leaves Value as it is. Setting Value raises ValueChanged,
            // so the usual handler stores and commits the typed number. The type count editor
            // shares this handler.
            if (decimal.TryParse(editor.Text, out typed))
                editor.Value = Math.Max(editor.Minimum, Math.Min(editor.Maximum, typed));
        }

        private static CheckBox CreateCheckBox(int type, bool value, EventHandler handler)
        {
            CheckBox box = new CheckBox();
            box.Tag = type;
            box.AutoSize = true;
            box.Anchor = AnchorStyles.None;
            // Checked is set before the handler is attached, so this first value raises nothing to
            // it.
            box.Checked = value;
            box.CheckedChanged += handler;
            return box;
        }

        private void pattern_ValueChanged(object sender, EventArgs e)
        {
            if (filling)
                return;
            NumericUpDown editor = (NumericUpDown)sender;
            // The whole array is assigned back through the setter, then Commit is called, so the
            // change passes through the program rather than only changing one element in place.
            int[] patterns = ActiveProgram.SortBitPatterns;
            // Tag holds the boxed type index set in CreateNumericUpDown.
            patterns[(int)editor.Tag] = (int)editor.Value;
            ActiveProgram.SortBitPatterns = patterns;
            ActiveProgram.Commit();
        }

        private void analogValue_ValueChanged(object sender, EventArgs e)
        {
            if (filling)
                return;
            NumericUpDown editor = (NumericUpDown)sender;
            int[] values = ActiveProgram.SortAnalogValues;
            // Same pattern as the bit pattern: one entry is changed, the array is reassigned and
            // then committed.
            values[(int)editor.Tag] = (int)editor.Value;
            ActiveProgram.SortAnalogValues = values;
            ActiveProgram.Commit();
        }

        private void saveResults_CheckedChanged(object sender, EventArgs e)
        {
            if (filling)
                return;
            CheckBox box = (CheckBox)sender;
            bool[] values = ActiveProgram.SortSaveResults;
            // The check box Tag holds the type index set in CreateCheckBox.
            values[(int)box.Tag] = box.Checked;
            ActiveProgram.SortSaveResults = values;
            ActiveProgram.Commit();
        }

        private void saveImage_CheckedChanged(object sender, EventArgs e)
        {
            if (filling)
                return;
            CheckBox box = (CheckBox)sender;
            bool[] values = ActiveProgram.SortSaveImage;
            // Same read, change, reassign and commit sequence as save results.
            values[(int)box.Tag] = box.Checked;
            ActiveProgram.SortSaveImage = values;
            ActiveProgram.Commit();
        }

        private void sendValuesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // This handler can fire with no program connected, so it tests for null.
            if (filling || ActiveProgram == null)
                return;
            ActiveProgram.SendValues = sendValuesCheckBox.Checked;
            ActiveProgram.Commit();
        }

        /// <summary>
        /// A new type count fits every per-type list to it (new types get the defaults), then the
        /// table is built again.
        /// </summary>
        private void typeCountNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (filling || ActiveProgram == null)
                return;
            Program program = ActiveProgram;
            // All four lists are read before SortCount changes and are assigned back only after
            // the new count is set.
            int[] patterns = program.SortBitPatterns;
            int[] analogValues = program.SortAnalogValues;
            bool[] saveResults = program.SortSaveResults;
            bool[] saveImage = program.SortSaveImage;
            program.SortCount = (int)typeCountNumericUpDown.Value;
            program.SortBitPatterns = patterns;
            program.SortAnalogValues = analogValues;
            program.SortSaveResults = saveResults;
            program.SortSaveImage = saveImage;
            program.Commit();
            // FillTable sets filling again, so loading the type count back into the control does
            // not re-enter this handler.
            FillTable();
        }

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private Label typeCountLabel;
        private NumericUpDown typeCountNumericUpDown;
        private CheckBox sendValuesCheckBox;
        private TableLayoutPanel tableLayoutPanel;
        private Label typeHeaderLabel;
        private Label outputsHeaderLabel;
        private Label analogHeaderLabel;
        private Label saveResultsHeaderLabel;
        private Label saveImageHeaderLabel;

        /// <summary>
        /// The row editors are children of the table, so the base Dispose releases them with the
        /// rest of the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout: row 0 of the five-column table holds the headers, the type
        /// count runs from 1 to 255, and its Leave goes to the shared numericUpDown_Leave.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputOutputControl));
            this.typeCountLabel = new System.Windows.Forms.Label();
            this.typeCountNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.sendValuesCheckBox = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.typeHeaderLabel = new System.Windows.Forms.Label();
            this.outputsHeaderLabel = new System.Windows.Forms.Label();
            this.analogHeaderLabel = new System.Windows.Forms.Label();
            this.saveResultsHeaderLabel = new System.Windows.Forms.Label();
            this.saveImageHeaderLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.typeCountNumericUpDown)).BeginInit();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // typeCountLabel
            // 
            resources.ApplyResources(this.typeCountLabel, "typeCountLabel");
            this.typeCountLabel.Name = "typeCountLabel";
            // 
            // typeCountNumericUpDown
            // 
            resources.ApplyResources(this.typeCountNumericUpDown, "typeCountNumericUpDown");
            this.typeCountNumericUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.typeCountNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.typeCountNumericUpDown.Name = "typeCountNumericUpDown";
            this.typeCountNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.typeCountNumericUpDown.ValueChanged += new System.EventHandler(this.typeCountNumericUpDown_ValueChanged);
            this.typeCountNumericUpDown.Leave += new System.EventHandler(numericUpDown_Leave);
            // 
            // sendValuesCheckBox
            // 
            resources.ApplyResources(this.sendValuesCheckBox, "sendValuesCheckBox");
            this.sendValuesCheckBox.Name = "sendValuesCheckBox";
            this.sendValuesCheckBox.UseVisualStyleBackColor = true;
            this.sendValuesCheckBox.CheckedChanged += new System.EventHandler(this.sendValuesCheckBox_CheckedChanged);
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.ColumnCount = 5;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.Controls.Add(this.typeHeaderLabel, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.outputsHeaderLabel, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.analogHeaderLabel, 2, 0);
            this.tableLayoutPanel.Controls.Add(this.saveResultsHeaderLabel, 3, 0);
            this.tableLayoutPanel.Controls.Add(this.saveImageHeaderLabel, 4, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 1;
            // 
            // typeHeaderLabel
            // 
            resources.ApplyResources(this.typeHeaderLabel, "typeHeaderLabel");
            this.typeHeaderLabel.Name = "typeHeaderLabel";
            // 
            // outputsHeaderLabel
            // 
            resources.ApplyResources(this.outputsHeaderLabel, "outputsHeaderLabel");
            this.outputsHeaderLabel.Name = "outputsHeaderLabel";
            // 
            // analogHeaderLabel
            // 
            resources.ApplyResources(this.analogHeaderLabel, "analogHeaderLabel");
            this.analogHeaderLabel.Name = "analogHeaderLabel";
            // 
            // saveResultsHeaderLabel
            // 
            resources.ApplyResources(this.saveResultsHeaderLabel, "saveResultsHeaderLabel");
            this.saveResultsHeaderLabel.Name = "saveResultsHeaderLabel";
            // 
            // saveImageHeaderLabel
            // 
            resources.ApplyResources(this.saveImageHeaderLabel, "saveImageHeaderLabel");
            this.saveImageHeaderLabel.Name = "saveImageHeaderLabel";
            // 
            // InputOutputControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.typeCountLabel);
            this.Controls.Add(this.typeCountNumericUpDown);
            this.Controls.Add(this.sendValuesCheckBox);
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "InputOutputControl";
            ((System.ComponentModel.ISupportInitialize)(this.typeCountNumericUpDown)).EndInit();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
