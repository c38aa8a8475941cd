/*
 * Shows the connected sensor's programs in a single-selection list and enables program commands on
 * the selected one. Each command goes through the CommandController, and the list is refreshed
 * afterwards. The session hooks subscribe to the sensor's saved-program-list and startup
 * properties on connect and unsubscribe before disconnect, so changes on the sensor refill the
 * list, as does a change of active program. UpdateControls alone decides which commands are
 * enabled. It runs after every refill, selection change, user level change and controller
 * assignment.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sensor.Core;
using Sensor.IO;
using Sensor.Model;
using Sensor.Properties;

namespace Sensor.Forms
{
    /// <summary>
    /// Lists the programs on the sensor with their PLC id, the active one in bold and the startup
    /// one marked, and runs the command controller's program commands on the selected program:
    /// activate, delete, download to a PC file, upload a file to the sensor, set as startup
    /// program and change the PLC id.
    /// </summary>
    public class ProgramListEditor : SessionUserControl
    {
        /// <summary>
        /// Set by the owner. While it is null, every command control stays disabled.
        /// </summary>
        private CommandController commandController;

        public ProgramListEditor()
        {
            InitializeComponent();
            // With no controller, session or selection yet, this disables every command at start.
            UpdateControls();
        }

        public CommandController CommandController
        {
            get { return commandController; }
            set
            {
                commandController = value;
                // Assigning a controller can enable the commands, so the enabled states are worked
                // out again.
                UpdateControls();
            }
        }

        /// <summary>
        /// The selected program, or null.
        /// </summary>
        public ProgramReference Selection
        {
            get
            {
                if (programListView.SelectedItems.Count == 0)
                    return null;
                // MultiSelect is off, so at most one item is selected, and RefreshList stores the
                // ProgramReference in each item's Tag.
                return programListView.SelectedItems[0].Tag as ProgramReference;
            }
        }

        #region session hooks

        protected override void SensorConnected()
        {
            // One handler serves both properties, so a change to either refills the whole list.
            SessionController.ConnectedSensor.Properties["Sensor.Core.Programs.Saved.KeyList"].Changed += ProgramList_Changed;
            SessionController.ConnectedSensor.Properties["Sensor.Core.Programs.StartupKey"].Changed += ProgramList_Changed;
        }

        protected override void SensorDisconnecting()
        {
            // These remove the same handlers that SensorConnected added, so the next connect does
            // not stack a second subscription.
            SessionController.ConnectedSensor.Properties["Sensor.Core.Programs.Saved.KeyList"].Changed -= ProgramList_Changed;
            SessionController.ConnectedSensor.Properties["Sensor.Core.Programs.StartupKey"].Changed -= ProgramList_Changed;
        }

        protected override void SensorDisconnected()
        {
            // Emptying the list also empties Selection, so the UpdateControls call that follows
            // disables every command.
            programListView.Items.Clear();
            UpdateControls();
        }

        protected override void ActiveProgramChanged()
        {
            RefreshList();
        }

        protected override void CurrentUserLevelChanged()
        {
            UpdateControls();
        }

        #endregion

        private void ProgramList_Changed(object sender, EventArgs e)
        {
            // Property change events may arrive off the UI thread. BeginInvoke queues the refill
            // on the UI thread without waiting for it.
            if (InvokeRequired)
                BeginInvoke(new MethodInvoker(RefreshList));
            else
                RefreshList();
        }

        /// <summary>
        /// Fills the list again from the sensor and keeps the selected program selected.
        /// </summary>
        public void RefreshList()
        {
            // The selection is read before the items are cleared, because clearing drops it. It is
            // matched again by Key rather than by reference, because the new items hold the
            // ProgramReference objects the sensor returns now.
            ProgramReference selected = Selection;
            programListView.BeginUpdate();
            programListView.Items.Clear();
            // Without a session, a connected sensor or an active program, the list stays empty.
            if (SessionController != null && SessionController.ConnectedSensor != null && SessionController.ConnectedSensor.ActiveProgram != null)
            {
                foreach (ProgramReference program in SessionController.ConnectedSensor.Programs)
                {
                    ListViewItem item = new ListViewItem(new string[] {
                        program.Name, program.PlcID.ToString(), program.IsStartup ? "*" : "" });
                    item.Tag = program;
                    if (program.IsActive)
                        item.Font = new Font(programListView.Font, FontStyle.Bold);
                    programListView.Items.Add(item);
                    if (selected != null && selected.Key == program.Key)
                        item.Selected = true;
                }
            }
            programListView.EndUpdate();
            // This runs after the refill, because the selected program, and with it the enabled
            // commands, may have changed or disappeared.
            UpdateControls();
        }

        /// <summary>
        /// The commands need a connected sensor, a command controller, a selected program (except
        /// upload) and at least user level 30. The PLC id needs a sensor that supports it.
        /// </summary>
        private void UpdateControls()
        {
            // For example, a connected sensor at a user level below ProcessEdit leaves canWork
            // false and every command disabled, even with a program selected.
            bool canWork = commandController != null && SessionController != null && SessionController.ConnectedSensor != null
                && SessionController.ConnectedSensor.CurrentUserLevel >= (int)UserEntry.UserLevelType.ProcessEdit;
            ProgramReference selected = Selection;
            bool hasSelection = canWork && selected != null;

            // The rules are: an active program cannot be activated again, delete needs a program
            // on flash, and the startup program cannot be set as startup again.
            activateButton.Enabled = hasSelection && !selected.IsActive;
            deleteButton.Enabled = hasSelection && selected.IsOnFlash;
            downloadButton.Enabled = hasSelection;
            uploadButton.Enabled = canWork;
            startupButton.Enabled = hasSelection && !selected.IsStartup;
            // The sensor is reached safely here, because hasSelection already includes the canWork
            // check that the sensor is connected.
            bool plcId = hasSelection && SessionController.ConnectedSensor.IsPlcIdSupported;
            plcIdNumericUpDown.Enabled = plcId;
            plcIdButton.Enabled = plcId;
            // The box shows the selected program's PLC id, clamped into the box's range. Without a
            // selection it keeps its last value but is disabled.
            if (hasSelection)
                plcIdNumericUpDown.Value = Math.Max(plcIdNumericUpDown.Minimum, Math.Min(plcIdNumericUpDown.Maximum, selected.PlcID));
        }

        private void programListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void activateButton_Click(object sender, EventArgs e)
        {
            // A double click on the list lands here too.
            if (!activateButton.Enabled)
                return;
            // A missing response, invalid data and a non-zero error code all show the same error.
            // The list is refreshed in every case.
            LoadProgramResponse response = commandController.ActivateProgramWithoutQuestion(Selection);
            if (response == null || !response.IsDataValid || response.ErrorCode != 0)
                ErrorBox.Show(Resources.OpenProgramError);
            RefreshList();
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            commandController.DeleteProgram(Selection, true);
            // Each command is followed by a refill, which rebuilds the items and runs
            // UpdateControls again, so the enabled commands match the new state.
            RefreshList();
        }

        private void downloadButton_Click(object sender, EventArgs e)
        {
            commandController.DownloadProgram(Selection);
        }

        private void uploadButton_Click(object sender, EventArgs e)
        {
            // Upload needs no selection, which is why its button only depends on canWork.
            commandController.UploadToFlash();
            RefreshList();
        }

        private void startupButton_Click(object sender, EventArgs e)
        {
            commandController.SetStartupProgram(Selection.Key);
            RefreshList();
        }

        private void plcIdButton_Click(object sender, EventArgs e)
        {
            // The box's maximum of 32767 equals short.MaxValue, so the short cast stays in range
            // at the top.
            commandController.ChangePlcId(Selection.Key, (short)plcIdNumericUpDown.Value);
            RefreshList();
        }

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private ListView programListView;
        private ColumnHeader nameColumnHeader;
        private ColumnHeader plcIdColumnHeader;
        private ColumnHeader startupColumnHeader;
        private Button activateButton;
        private Button deleteButton;
        private Button downloadButton;
        private Button uploadButton;
        private Button startupButton;
        private NumericUpDown plcIdNumericUpDown;
        private Button plcIdButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides laying out the controls, this wires the list's double click to
        /// activateButton_Click and turns off multi-select, which Selection relies on.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgramListEditor));
            this.programListView = new System.Windows.Forms.ListView();
            this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.plcIdColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.startupColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.activateButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.downloadButton = new System.Windows.Forms.Button();
            this.uploadButton = new System.Windows.Forms.Button();
            this.startupButton = new System.Windows.Forms.Button();
            this.plcIdNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.plcIdButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.plcIdNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // programListView
            // 
            resources.ApplyResources(this.programListView, "programListView");
            this.programListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumnHeader,
            this.plcIdColumnHeader,
            this.startupColumnHeader});
            this.programListView.FullRowSelect = true;
            this.programListView.HideSelection = false;
            this.programListView.MultiSelect = false;
            this.programListView.Name = "programListView";
            this.programListView.UseCompatibleStateImageBehavior = false;
            this.programListView.View = System.Windows.Forms.View.Details;
            this.programListView.SelectedIndexChanged += new System.EventHandler(this.programListView_SelectedIndexChanged);
            this.programListView.DoubleClick += new System.EventHandler(this.activateButton_Click);
            // 
            // nameColumnHeader
            // 
            resources.ApplyResources(this.nameColumnHeader, "nameColumnHeader");
            // 
            // plcIdColumnHeader
            // 
            resources.ApplyResources(this.plcIdColumnHeader, "plcIdColumnHeader");
            // 
            // startupColumnHeader
            // 
            resources.ApplyResources(this.startupColumnHeader, "startupColumnHeader");
            // 
            // activateButton
            // 
            resources.ApplyResources(this.activateButton, "activateButton");
            this.activateButton.Name = "activateButton";
            this.activateButton.UseVisualStyleBackColor = true;
            this.activateButton.Click += new System.EventHandler(this.activateButton_Click);
            // 
            // deleteButton
            // 
            resources.ApplyResources(this.deleteButton, "deleteButton");
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // downloadButton
            // 
            resources.ApplyResources(this.downloadButton, "downloadButton");
            this.downloadButton.Name = "downloadButton";
            this.downloadButton.UseVisualStyleBackColor = true;
            this.downloadButton.Click += new System.EventHandler(this.downloadButton_Click);
            // 
            // uploadButton
            // 
            resources.ApplyResources(this.uploadButton, "uploadButton");
            this.uploadButton.Name = "uploadButton";
            this.uploadButton.UseVisualStyleBackColor = true;
            this.uploadButton.Click += new System.EventHandler(this.uploadButton_Click);
            // 
            // startupButton
            // 
            resources.ApplyResources(this.startupButton, "startupButton");
            this.startupButton.Name = "startupButton";
            this.startupButton.UseVisualStyleBackColor = true;
            this.startupButton.Click += new System.EventHandler(this.startupButton_Click);
            // 
            // plcIdNumericUpDown
            // 
            resources.ApplyResources(this.plcIdNumericUpDown, "plcIdNumericUpDown");
            this.plcIdNumericUpDown.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this.plcIdNumericUpDown.Name = "plcIdNumericUpDown";
            // 
            // plcIdButton
            // 
            resources.ApplyResources(this.plcIdButton, "plcIdButton");
            this.plcIdButton.Name = "plcIdButton";
            this.plcIdButton.UseVisualStyleBackColor = true;
            this.plcIdButton.Click += new System.EventHandler(this.plcIdButton_Click);
            // 
            // ProgramListEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.programListView);
            this.Controls.Add(this.activateButton);
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.downloadButton);
            this.Controls.Add(this.uploadButton);
            this.Controls.Add(this.startupButton);
            this.Controls.Add(this.plcIdNumericUpDown);
            this.Controls.Add(this.plcIdButton);
            this.Name = "ProgramListEditor";
            ((System.ComponentModel.ISupportInitialize)(this.plcIdNumericUpDown)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }

}
