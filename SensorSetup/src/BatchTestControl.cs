/*
 * Runs a batch test over a range of results held by the attached ResultControl, one result at a
 * time. Each result's stored image is pushed to the connected sensor and a test cycle is started.
 * The program's cycle-completed event then calls ProgramCycleCompleted, which updates progress,
 * durations and type statistics, checks the stop conditions, and either moves on through
 * BatchTestNextToDo or finishes through BatchTestEndToDo. The start button turns the 1-based
 * From/To range into 0-based indices, switches capture off and sets
 * SessionController.BatchTestRunning. The end routine restores capture and reports results that
 * had no image. updateControlls enables the inputs from connection state, user level, result count
 * and running state.
 */
using System;
using System.Windows.Forms;
using Sensor.Core;
using Foundation.Forms;
using Sensor.Model;
using Sensor.Properties;
using WeifenLuo.WinFormsUI.Docking;
using Sensor.Session;
using System.Drawing;

namespace Sensor.Forms
{
	public class BatchTestControl : SessionUserControl
	{
		/// <summary>
		/// Source of the tested results. Its BatchTestResult holds the index under test and is set
		/// back to -1 when a batch ends.
		/// </summary>
		ResultControl resultControl;
		/// <summary>
		/// Previous height of typeStatisticControl, so statisticGroupBox can be resized by the same
		/// difference.
		/// </summary>
		int lastTypeStatisticControlHeight;
		private System.ComponentModel.IContainer components;
		private ComboBox typeComboBox;
		private Label fromLabel;
		private ProgressBar progressBar;
		private TypeStatisticControl typeStatisticControl;
		private GroupBox statisticGroupBox;
		private Label durationValueLabel;
		private Label durationLabel;
		private CheckBox targetTypeFailureCheckBox;
		private Label SortLabel;
		private GroupBox StopTestIfGroupBox;
		private CheckBox typeCheckBox;
		private CheckBox failureCheckBox;
		private Button stopButton;
		private Button startButton;
		private AdvancedNumericUpDown toNumericUpDown;
		private Label toLabel;
		private AdvancedNumericUpDown fromNumericUpDown;
        /// <summary>
        /// Cached count of resultControl.Results. While it is zero, the range handlers do nothing
        /// and updateControlls keeps the control disabled.
        /// </summary>
        private int resultCount;
        /// <summary>
        /// Capture state saved by startButton_Click and put back by BatchTestEndToDo.
        /// </summary>
        private bool oldCaptureEnabled;
        /// <summary>
        /// Last accepted From value. Zero means no range has been chosen, so a change in result
        /// count resets the range to the full list.
        /// </summary>
        private decimal oldFrom;
		/// <summary>
		/// Lowest 1-based index allowed in the From and To boxes.
		/// </summary>
		private int minImage = 1;
		private int durationMax;
		/// <summary>
		/// Starts at Int32.MaxValue so the first Math.Min takes the first measured execution time.
		/// </summary>
		private int durationMin = Int32.MaxValue;
		/// <summary>
		/// Sum of execution times of real cycles only. The mean divides it by tests run minus
		/// skipped results.
		/// </summary>
		private double durationSum;
		/// <summary>
		/// Inclusive size of the range, used as the progress maximum; From 3 to To 7 gives 5.
		/// </summary>
		private int batchTestCount;
		/// <summary>
		/// Number of results in the current batch that had no image and were skipped without a test
		/// cycle.
		/// </summary>
		private int batchTestFailures;
		/// <summary>
		/// 0-based index of the first result in the batch.
		/// </summary>
		private int batchFrom;
		/// <summary>
		/// 0-based index of the last result; reaching it ends the batch.
		/// </summary>
		private int batchTo;
		/// <summary>
		/// Set by the stop button and checked only after a cycle completes, so the running cycle
		/// always finishes first.
		/// </summary>
		private bool testStoped;
		private BatchTestStopReason batchTestStopReason;
		/// <summary>
		/// Type code to stop at: the selected combo index plus one, because combo item 0 shows type
		/// 1.
		/// </summary>
		private int batchTestStopType;
        /// <summary>
        /// Kept so that the same handler can be detached from the old ResultControl when another
        /// one is assigned.
        /// </summary>
        EventInvoker<EventHandler> resultCountChangedInvoker;

		/// <summary>
		/// Assigning the same instance does nothing. Otherwise the count-changed subscription moves
		/// from the old control to the new one, and the control state is re-evaluated, also when
		/// the new value is null.
		/// </summary>
		public ResultControl ResultControl 
        {
            get
            {
                return resultControl;
            }
            set
            {
                if (resultControl == value)
                {
                    return;
                }

                if (resultControl != null)
                {
                    // Detaches using the invoker created for the old control.
                    resultControl.ResultCountChanged -= resultCountChangedInvoker.ToEventHandler();
                }

                resultControl = value;

                if (resultControl != null)
                {
                    resultCountChangedInvoker = new EventInvoker<EventHandler>(this, resultControl_ResultCountChanged);
                    resultControl.ResultCountChanged += resultCountChangedInvoker.ToEventHandler();
                }

                updateControlls();
            }
        }
	
		public BatchTestControl()
		{
			// This call is required by the Windows Forms Designer.
			InitializeComponent();
			

			typeStatisticControl.SizeChanged += new EventHandler(typeStatisticControl_SizeChanged);
			// Initial height, used as the baseline for the first SizeChanged delta.
			lastTypeStatisticControlHeight = typeStatisticControl.Size.Height;

			// Enabled state is set by updateControlls and by the live-video handlers below.
			ChangeEnableWithConncetion = false;
		}
		
		#region Event handlers

		/// <summary>
		/// Sets From to zero and To to the result count. oldFrom takes whatever value From holds
		/// after its ValueChanged handler has run.
		/// </summary>
		private void BatchTestControl_Load(object sender, EventArgs e)
		{
			if (resultControl != null)
				resultCount = resultControl.Results.Count;
			fromNumericUpDown.Value = decimal.Zero;
			toNumericUpDown.Value = resultCount;
            oldFrom = fromNumericUpDown.Value;
			updateControlls();
		}

		/// <summary>
		/// The whole control is enabled only when a sensor is connected, a ResultControl is
		/// attached, there is at least one result and the user level is ProcessEdit or higher.
		/// While a batch runs, only Stop, the progress bar and the statistics stay active.
		/// </summary>
		private void updateControlls()
		{
			bool canWorkValue = canWork() && resultCount > 0 && SessionController.ConnectedSensor.CurrentUserLevel >= (int)UserEntry.UserLevelType.ProcessEdit;
			Enabled = canWorkValue;
			if (canWorkValue)
			{
				bool runningValue = SessionController.BatchTestRunning;
				SuspendLayout();
                startButton.Enabled = !runningValue;
                stopButton.Enabled = runningValue;
                
                fromLabel.Enabled = !runningValue;
                fromNumericUpDown.Enabled = !runningValue;
                toLabel.Enabled = !runningValue;
                toNumericUpDown.Enabled = !runningValue;

                // The type selector is editable only when its check box is on and no batch is
                // running.
                typeComboBox.Enabled = typeCheckBox.Checked && !runningValue;

                StopTestIfGroupBox.Enabled = !runningValue;
                progressBar.Enabled = true;
				statisticGroupBox.Enabled = true;

				ResumeLayout();
				// Update repaints the invalidated areas right away, so the new state shows before
				// the next long step.
				Update();
			}

		}
		
		private bool canWork()
		{
            return SessionController != null && SessionController.ConnectedSensor != null && resultControl != null;
		}

		/// <summary>
		/// Keeps the group box wrapped around the statistic control. For example, a change from 24
		/// to 60 pixels makes the group box 36 pixels taller.
		/// </summary>
		private void typeStatisticControl_SizeChanged(object sender, EventArgs e)
		{
			statisticGroupBox.Size = new Size(
				statisticGroupBox.Size.Width,
				statisticGroupBox.Size.Height + typeStatisticControl.Size.Height - lastTypeStatisticControlHeight);

			lastTypeStatisticControlHeight = typeStatisticControl.Size.Height;
		}

		/// <summary>
		/// On a new count with no range chosen yet (oldFrom is 0), From is raised to at least 1 and
		/// To is set to the full count. Both values are then clamped to the count. An empty list
		/// resets both to 0 and marks the range as unset.
		/// </summary>
		private void resultControl_ResultCountChanged(object sender, EventArgs e)
		{
			resultCount = resultControl.Results.Count;
			updateControlls();

			if (resultCount > 0)
			{
                if (oldFrom == 0)
                {
                    fromNumericUpDown.Value = Math.Max(minImage, fromNumericUpDown.Value);
                    toNumericUpDown.Value = resultCount;
                }

				if (fromNumericUpDown.Value > resultCount)
				{
					fromNumericUpDown.Value = resultCount;
				}
				if (toNumericUpDown.Value > resultCount)
				{
					toNumericUpDown.Value = resultCount;
				}
			}
			else
			{
				fromNumericUpDown.Value = decimal.Zero;
                oldFrom = 0;
				toNumericUpDown.Value = decimal.Zero;
			}
		}

		protected override void SensorDisconnected()
		{
			updateControlls();
		}

		/// <summary>
		/// Subscribes to the new active program's cycle event and its sort-count property, then
		/// rebuilds the type list. ActiveProgramChanging removes the same subscriptions from the
		/// outgoing program.
		/// </summary>
		protected override void ActiveProgramChanged()
		{
			SessionController.ConnectedSensor.ActiveProgram.CycleCompleted2 += new EventHandler(ProgramCycleCompleted);
			SessionController.ConnectedSensor.ActiveProgram.Properties["Sensor.Program.IO.Sort.ValidCount"].Changed += TypeCount_Changed;
			SessionController.ConnectedSensor.ActiveProgram.Properties["Sensor.Program.IO.Sort.ValidCount"].Updated += TypeCount_Changed;
			TypeCount_Changed();

			updateControlls();

		}

		protected override void ActiveProgramChanging()
		{
			// A new delegate with the same target and method is equal to the one added, so the
			// removal finds it.
			SessionController.ConnectedSensor.ActiveProgram.CycleCompleted2 -= new EventHandler(ProgramCycleCompleted);
			SessionController.ConnectedSensor.ActiveProgram.Properties["Sensor.Program.IO.Sort.ValidCount"].Changed -= TypeCount_Changed;
			SessionController.ConnectedSensor.ActiveProgram.Properties["Sensor.Program.IO.Sort.ValidCount"].Updated -= TypeCount_Changed;
			// Clears the stop conditions so they do not carry over to another program.
			typeCheckBox.Checked = false;
			failureCheckBox.Checked = false;
			targetTypeFailureCheckBox.Checked = false;
			typeComboBox.SelectedIndex = -1;
		}

		protected override void LiveVideoStarted()
		{
			Enabled = false;
		}
		protected override void LiveVideoStopped()
		{
			updateControlls();
		}

		protected override void CurrentUserLevelChanged()
		{
			updateControlls();
		}

		protected void TypeCount_Changed(object sender, EventArgs e)
		{
			TypeCount_Changed();
		}
        
        /// <summary>
        /// Fills the combo box with type codes 1 to SortCount-1; a SortCount of 4 gives "1", "2",
        /// "3". An earlier selection is kept if it is still in range. Otherwise the first type is
        /// selected and the type stop is unchecked, and when there are no types the check box is
        /// disabled.
        /// </summary>
        private void TypeCount_Changed()
        {
            // Um auch einen aktuell bestehenden Index beizubehalten.
            int valueIndex = typeComboBox.SelectedIndex;

            typeComboBox.Items.Clear();
            
            for(int i = 1; i < SessionController.ConnectedSensor.ActiveProgram.SortCount; ++i)
            {
                typeComboBox.Items.Add(i.ToString());
            }

            if(valueIndex < typeComboBox.Items.Count && valueIndex != -1)
            {
                typeComboBox.SelectedIndex = valueIndex;
                typeCheckBox.Enabled = true;
            }
            else if(typeComboBox.Items.Count > 0)
            {
                typeComboBox.SelectedIndex = 0;
                typeCheckBox.Checked = false;
                typeCheckBox.Enabled = true;
            }
            else
            {
                typeComboBox.SelectedIndex = -1;
                typeCheckBox.Checked = false;
                typeCheckBox.Enabled = false;
            }
        }

		/// <summary>
		/// Clamps From to the range minImage to resultCount. Each correction returns at once, so
		/// the To push and the oldFrom update run only for a value that is already in range. For
		/// example, with 10 results and To at 4, setting From to 6 raises To to 6.
		/// </summary>
		private void fromNumericUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (resultCount == 0)
				return;

			if (fromNumericUpDown.Value > resultCount)
			{
				fromNumericUpDown.Value = resultCount;
				return;
			}

			if (fromNumericUpDown.Value < minImage)
			{
				fromNumericUpDown.Value = minImage;
				return;
			}

			if (toNumericUpDown.Value < fromNumericUpDown.Value)
			{
				toNumericUpDown.Value = fromNumericUpDown.Value;
            }
            oldFrom = fromNumericUpDown.Value;
		}

		/// <summary>
		/// The same clamping as for From. A To below From pulls From down; with From at 6, setting
		/// To to 4 makes From 4.
		/// </summary>
		private void toNumericUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (resultCount == 0)
				return;

			if (toNumericUpDown.Value > resultCount)
			{
				toNumericUpDown.Value = resultCount;
				return;
			}

			if (toNumericUpDown.Value < minImage)
			{
				toNumericUpDown.Value = minImage;
				return;
			}

			if (toNumericUpDown.Value < fromNumericUpDown.Value)
			{
				fromNumericUpDown.Value = toNumericUpDown.Value;
			}
		}

		private void startButton_Click(object sender, EventArgs e)
		{
			// The hosting dock panel cannot be closed while a batch runs. BatchTestEndToDo gives
			// the close button back.
			DockContent dc = Parent as DockContent;
			if (dc != null)
				dc.CloseButton = false;

			batchTestCount = ((int)toNumericUpDown.Value - (int)fromNumericUpDown.Value) + 1;

			batchTestFailures = 0;

			progressBar.Value = 0;
			progressBar.Maximum = batchTestCount;
			durationValueLabel.Text = "- / - / - ms";

			SessionController.BatchTestRunning = true;
			updateControlls();

			// The item count plus one equals SortCount when the list was built by
			// TypeCount_Changed.
			typeStatisticControl.setTypeCount(typeComboBox.Items.Count+1);

			//  BatchTestStopReason clear & fill
			batchTestStopReason = BatchTestStopReason.none;
			// Each checked box adds its flag value. ProgramCycleCompleted tests each flag with a
			// bitwise AND.
			if (failureCheckBox.Checked)
				batchTestStopReason = batchTestStopReason + (byte)BatchTestStopReason.failure;
			if (targetTypeFailureCheckBox.Checked)
				batchTestStopReason = batchTestStopReason + (byte)BatchTestStopReason.targetTypeFailure;
			if (typeCheckBox.Checked)
				batchTestStopReason = batchTestStopReason + (byte)BatchTestStopReason.type;
			// No selection (-1) gives 0.
			batchTestStopType = typeComboBox.SelectedIndex + 1;

			// Converts the 1-based range to indices; From 3 becomes index 2.
			batchFrom = (int)fromNumericUpDown.Value - 1;
			batchTo = (int)toNumericUpDown.Value - 1;

            resultControl.BatchTestResult = batchFrom;

			// Capture is switched off and committed for the run. The previous state is restored at
			// the end.
			oldCaptureEnabled = SessionController.ConnectedSensor.CaptureEnabled;
			SessionController.ConnectedSensor.CaptureEnabled = false;
			SessionController.ConnectedSensor.Commit();

			//mit Image starten
			Bitmap image = (Bitmap)resultControl.Results[resultControl.BatchTestResult].Image;
            if (image != null)
            {
                changeImage(image);

				// start test with the stored image
                SessionController.ConnectedSensor.ActiveProgram.StartTestCycle();
			}
			else
			{
				// A result without an image counts as skipped and is handled at once, without a
				// test cycle.
				ProgramCycleCompleted(false);
			}
		}

		private void stopButton_Click(object sender, EventArgs e)
		{
			testStoped = true;
		}

		private void typeCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			typeComboBox.Enabled = typeCheckBox.Checked;
		}

        /// <summary>
        /// Cycles that complete outside a batch are ignored.
        /// </summary>
        private void ProgramCycleCompleted(object sender, EventArgs args)
        {
            if (SessionController.BatchTestRunning)
            {
                ProgramCycleCompleted(true);
            }
        }

		/// <summary>
		/// realTest is true for a finished cycle and false for a skipped result. Example: with
		/// batchFrom 2 and the current index 4, testNumber is 3. If one of those 3 was skipped, the
		/// mean is durationSum divided by 2. After each result, the batch ends on reaching To or on
		/// Stop, then on the failure, type or target-mismatch conditions in that order; otherwise
		/// it continues.
		/// </summary>
		private void ProgramCycleCompleted(bool realTest)
		{
			if (realTest)
			{
				int testNumber = resultControl.BatchTestResult - batchFrom + 1;
				progressBar.Value = testNumber;
				var executionTime = resultControl.Results[resultControl.BatchTestResult].ExecutionTime;

				durationMin = Math.Min(durationMin, executionTime);
				durationMax = Math.Max(durationMax, executionTime);
				durationSum += (double)executionTime;
                
				durationValueLabel.Text = String.Format("{0:N1} / {1:N1} / {2:N1} ms", (double)durationMin, durationSum / (double)(testNumber - batchTestFailures), (double)durationMax);

				// Records the matched type against the expected target type for this result.
				typeStatisticControl.addResult(resultControl.Results[resultControl.BatchTestResult].MatchedType, resultControl.Results[resultControl.BatchTestResult].TargetType);
			}
			else
			{
				// A skipped result still advances the progress bar.
				progressBar.Value = resultControl.BatchTestResult - batchFrom + 1;
				batchTestFailures++;
			}

			if (resultControl.BatchTestResult == batchTo || testStoped)                                 // stops at TO 
			{
				BatchTestEndToDo();
				return;
			}
			if ((batchTestStopReason & BatchTestStopReason.failure) == BatchTestStopReason.failure          // ResultItem is false
				&& !resultControl.Results[resultControl.BatchTestResult].IsResultGood)
			{
				BatchTestEndToDo();
				return;
			}
			if ((batchTestStopReason & BatchTestStopReason.type) == BatchTestStopReason.type                // typecode
				&& resultControl.Results[resultControl.BatchTestResult].MatchedType == batchTestStopType)
			{
				BatchTestEndToDo();
				return;
			}
			if ((batchTestStopReason & BatchTestStopReason.targetTypeFailure) == BatchTestStopReason.targetTypeFailure 
				&& resultControl.Results[resultControl.BatchTestResult].MatchedType != resultControl.Results[resultControl.BatchTestResult].TargetType)
			{
				BatchTestEndToDo();
				return;
			}
			BatchTestNextToDo();
		}

		/// <summary>
		/// Clears the running flag and the current index, puts capture back and resets the duration
		/// accumulators for the next run. batchTestFailures is reset at the next start instead. It
		/// then shows a singular or plural message when results were skipped.
		/// </summary>
		private void BatchTestEndToDo()
		{
			SessionController.BatchTestRunning = false;
			resultControl.BatchTestResult = -1;
			testStoped = false;

			SessionController.ConnectedSensor.CaptureEnabled = oldCaptureEnabled;
			SessionController.ConnectedSensor.Commit();

			durationMin = Int32.MaxValue;
			durationMax = 0;
			durationSum = 0d;

			if (batchTestFailures != 0)
			{
				if (batchTestFailures == 1)
					InformationBox.Show(Resources.BatchTestFailureOne);
				else
					InformationBox.Show(String.Format(Resources.BatchTestFailure, batchTestFailures));
			}

			updateControlls();

			DockContent dc = Parent as DockContent;
			if (dc != null)
				dc.CloseButton = true;
		}

		/// <summary>
		/// Advances to the next index. A result without an image calls ProgramCycleCompleted again
		/// directly, so each run of consecutive missing images nests one call deeper.
		/// </summary>
		private void BatchTestNextToDo()
		{
			resultControl.BatchTestResult++;
			Bitmap image = (Bitmap)resultControl.Results[resultControl.BatchTestResult].Image;

            if (image != null)
            {
				changeImage(image);
				SessionController.ConnectedSensor.ActiveProgram.StartTestCycle();
			}
			else
			{
				ProgramCycleCompleted(false);
			}
		}

		/// <summary>
		/// Writes the image to the sensor and commits it. It then marks the sensor's image property
		/// as needing an update and calls Update to refresh it.
		/// </summary>
		private void changeImage(Bitmap image)
		{
			if (SessionController.ConnectedSensor != null)
			{
				// Add new image.
				SessionController.ConnectedSensor.Image = image;
				SessionController.ConnectedSensor.Commit();

                SessionController.ConnectedSensor.Properties["Sensor.Core.Image"].NeedsUpdate = true;
                SessionController.ConnectedSensor.Update();
                image = SessionController.ConnectedSensor.Image;
			}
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

		/// <summary>
		/// Designer layout. Both range boxes allow values up to 999999999, and the handlers for the
		/// buttons, range boxes, type check box and Load are wired here.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchTestControl));
            this.typeComboBox = new System.Windows.Forms.ComboBox();
            this.fromLabel = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.statisticGroupBox = new System.Windows.Forms.GroupBox();
            this.typeStatisticControl = new Sensor.Forms.TypeStatisticControl();
            this.durationValueLabel = new System.Windows.Forms.Label();
            this.durationLabel = new System.Windows.Forms.Label();
            this.targetTypeFailureCheckBox = new System.Windows.Forms.CheckBox();
            this.SortLabel = new System.Windows.Forms.Label();
            this.StopTestIfGroupBox = new System.Windows.Forms.GroupBox();
            this.typeCheckBox = new System.Windows.Forms.CheckBox();
            this.failureCheckBox = new System.Windows.Forms.CheckBox();
            this.stopButton = new System.Windows.Forms.Button();
            this.startButton = new System.Windows.Forms.Button();
            this.toNumericUpDown = new Foundation.Forms.AdvancedNumericUpDown();
            this.toLabel = new System.Windows.Forms.Label();
            this.fromNumericUpDown = new Foundation.Forms.AdvancedNumericUpDown();
            this.statisticGroupBox.SuspendLayout();
            this.StopTestIfGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fromNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // typeComboBox
            // 
            this.typeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.typeComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.typeComboBox, "typeComboBox");
            this.typeComboBox.Name = "typeComboBox";
            // 
            // fromLabel
            // 
            resources.ApplyResources(this.fromLabel, "fromLabel");
            this.fromLabel.Name = "fromLabel";
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            // 
            // statisticGroupBox
            // 
            this.statisticGroupBox.Controls.Add(this.typeStatisticControl);
            this.statisticGroupBox.Controls.Add(this.durationValueLabel);
            this.statisticGroupBox.Controls.Add(this.durationLabel);
            resources.ApplyResources(this.statisticGroupBox, "statisticGroupBox");
            this.statisticGroupBox.Name = "statisticGroupBox";
            this.statisticGroupBox.TabStop = false;
            // 
            // typeStatisticControl
            // 
            resources.ApplyResources(this.typeStatisticControl, "typeStatisticControl");
            this.typeStatisticControl.MinimumSize = new System.Drawing.Size(300, 24);
            this.typeStatisticControl.Name = "typeStatisticControl";
            // 
            // durationValueLabel
            // 
            resources.ApplyResources(this.durationValueLabel, "durationValueLabel");
            this.durationValueLabel.Name = "durationValueLabel";
            // 
            // durationLabel
            // 
            resources.ApplyResources(this.durationLabel, "durationLabel");
            this.durationLabel.Name = "durationLabel";
            // 
            // targetTypeFailureCheckBox
            // 
            resources.ApplyResources(this.targetTypeFailureCheckBox, "targetTypeFailureCheckBox");
            this.targetTypeFailureCheckBox.Name = "targetTypeFailureCheckBox";
            this.targetTypeFailureCheckBox.UseVisualStyleBackColor = true;
            // 
            // SortLabel
            // 
            resources.ApplyResources(this.SortLabel, "SortLabel");
            this.SortLabel.Name = "SortLabel";
            // 
            // StopTestIfGroupBox
            // 
            this.StopTestIfGroupBox.Controls.Add(this.targetTypeFailureCheckBox);
            this.StopTestIfGroupBox.Controls.Add(this.typeComboBox);
            this.StopTestIfGroupBox.Controls.Add(this.typeCheckBox);
            this.StopTestIfGroupBox.Controls.Add(this.failureCheckBox);
            this.StopTestIfGroupBox.Controls.Add(this.SortLabel);
            resources.ApplyResources(this.StopTestIfGroupBox, "StopTestIfGroupBox");
            this.StopTestIfGroupBox.Name = "StopTestIfGroupBox";
            this.StopTestIfGroupBox.TabStop = false;
            // 
            // typeCheckBox
            // 
            resources.ApplyResources(this.typeCheckBox, "typeCheckBox");
            this.typeCheckBox.Name = "typeCheckBox";
            this.typeCheckBox.UseVisualStyleBackColor = true;
            this.typeCheckBox.CheckedChanged += new System.EventHandler(this.typeCheckBox_CheckedChanged);
            // 
            // failureCheckBox
            // 
            resources.ApplyResources(this.failureCheckBox, "failureCheckBox");
            this.failureCheckBox.Name = "failureCheckBox";
            this.failureCheckBox.UseVisualStyleBackColor = true;
            // 
            // stopButton
            // 
            resources.ApplyResources(this.stopButton, "stopButton");
            this.stopButton.Name = "stopButton";
            this.stopButton.UseVisualStyleBackColor = true;
            this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
            // 
            // startButton
            // 
            resources.ApplyResources(this.startButton, "startButton");
            this.startButton.Name = "startButton";
            this.startButton.UseVisualStyleBackColor = true;
            this.startButton.Click += new System.EventHandler(this.startButton_Click);
            // 
            // toNumericUpDown
            // 
            resources.ApplyResources(this.toNumericUpDown, "toNumericUpDown");
            this.toNumericUpDown.Maximum = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
            this.toNumericUpDown.Name = "toNumericUpDown";
            this.toNumericUpDown.ValueChanged += new System.EventHandler(this.toNumericUpDown_ValueChanged);
            // 
            // toLabel
            // 
            resources.ApplyResources(this.toLabel, "toLabel");
            this.toLabel.Name = "toLabel";
            // 
            // fromNumericUpDown
            // 
            resources.ApplyResources(this.fromNumericUpDown, "fromNumericUpDown");
            this.fromNumericUpDown.Maximum = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
            this.fromNumericUpDown.Name = "fromNumericUpDown";
            this.fromNumericUpDown.ValueChanged += new System.EventHandler(this.fromNumericUpDown_ValueChanged);
            // 
            // BatchTestControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.fromLabel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.StopTestIfGroupBox);
            this.Controls.Add(this.statisticGroupBox);
            this.Controls.Add(this.stopButton);
            this.Controls.Add(this.startButton);
            this.Controls.Add(this.toNumericUpDown);
            this.Controls.Add(this.toLabel);
            this.Controls.Add(this.fromNumericUpDown);
            this.Name = "BatchTestControl";
            this.Load += new System.EventHandler(this.BatchTestControl_Load);
            this.statisticGroupBox.ResumeLayout(false);
            this.statisticGroupBox.PerformLayout();
            this.StopTestIfGroupBox.ResumeLayout(false);
            this.StopTestIfGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fromNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
                                    
		}
				#endregion
	}
}
