/*
 * Keeps a list view of the active program's functions in step with the session and with a separate
 * function panel. The session hooks subscribe to the program's add and remove events and rebuild
 * the list through FillList, which keeps the previous selection when that function still exists.
 * The Selection setter then pushes the choice to the list items, the panel and the session
 * controller. The filling flag is shared by FillList, the setter and the list's selection handler
 * so that selections made in code do not echo back. UpdateControls recomputes button and panel
 * enablement after every change of program, selection, user level or live video.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Sensor.Core;
using Sensor.Model;
using Sensor.Model.Functions;
using Sensor.Properties;

namespace Sensor.Forms
{
    /// <summary>
    /// Lists the functions of the active program (the tracking function has its own window).
    /// Selecting one shows it in the function panel and makes it the session's selected function.
    /// Functions are added through the CreateFunctionForm, renamed in place in the list, removed
    /// and tested. A name that another function of the program already has is refused.
    /// </summary>
    public class FunctionListEditor : SessionUserControl
    {
        /// <summary>
        /// Optional; every use checks for null, so the editor works without a panel.
        /// </summary>
        private FunctionPanel functionPanel;
        /// <summary>
        /// Backing field for Selection. SensorDisconnected writes it directly to clear it without
        /// touching the session controller.
        /// </summary>
        private Function selection;
        /// <summary>
        /// True while code changes list items or their Selected state, so
        /// functionListView_SelectedIndexChanged ignores those events instead of calling the
        /// Selection setter again.
        /// </summary>
        private bool filling;

        public FunctionListEditor()
        {
            InitializeComponent();
            // Before a session controller is attached, ActiveProgram returns null, so this leaves
            // every button disabled and label editing off.
            UpdateControls();
        }

        #region public properties

        /// <summary>
        /// Raised before a function test starts; a handler may cancel it.
        /// </summary>
        public event CancelableFunctionEventHandler Testing;

        protected virtual void OnTesting(CancelableFunctionEventArgs args)
        {
            // Handlers run in turn on the same args object, so any of them can set Cancel for
            // testButton_Click to see.
            if (Testing != null) Testing(this, args);
        }

        /// <summary>
        /// Setting it only stores the panel. The panel gets a function on the next Selection
        /// assignment and its Enabled state on the next UpdateControls.
        /// </summary>
        public FunctionPanel FunctionPanel
        {
            get { return functionPanel; }
            set { functionPanel = value; }
        }

        /// <summary>
        /// The selected function. Setting it selects its list entry, shows it in the function panel
        /// and makes it the session's selected function.
        /// </summary>
        public Function Selection
        {
            get { return selection; }
            set
            {
                selection = value;
                // Tag is compared by reference, so only the item built for this exact Function
                // instance is selected; a null value deselects every item.
                filling = true;
                foreach (ListViewItem item in functionListView.Items)
                    item.Selected = item.Tag == value;
                filling = false;
                // The panel, the session and the buttons are updated even when the value equals
                // the current selection.
                if (functionPanel != null)
                    functionPanel.Function = value;
                if (SessionController != null)
                    SessionController.SelectedFunction = value;
                UpdateControls();
            }
        }

        #endregion

        #region session hooks

        /// <summary>
        /// Runs while ActiveProgram still returns the outgoing program, so its handlers are removed
        /// before the switch and later adds or removes on it no longer refill this list.
        /// </summary>
        protected override void ActiveProgramChanging()
        {
            Program program = SessionController.ConnectedSensor.ActiveProgram;
            if (program != null)
            {
                program.FunctionAdded -= program_FunctionsChanged;
                program.FunctionRemoved -= program_FunctionsChanged;
            }
            functionListView.Items.Clear();
            // Going through the setter clears the panel and the session's selected function as
            // well as the field.
            Selection = null;
        }

        /// <summary>
        /// ActiveProgramChanging left Selection null, so FillList finds nothing to keep and the new
        /// program starts with no selection.
        /// </summary>
        protected override void ActiveProgramChanged()
        {
            Program program = SessionController.ConnectedSensor.ActiveProgram;
            if (program != null)
            {
                program.FunctionAdded += program_FunctionsChanged;
                program.FunctionRemoved += program_FunctionsChanged;
            }
            FillList();
        }

        protected override void SensorDisconnected()
        {
            functionListView.Items.Clear();
            // The field is set directly, so SessionController.SelectedFunction is left as it was;
            // only the panel is cleared.
            selection = null;
            if (functionPanel != null)
                functionPanel.Function = null;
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

        #endregion

        /// <summary>
        /// Null when there is no session controller or no connected sensor. UpdateControls relies
        /// on this to disable everything.
        /// </summary>
        private Program ActiveProgram
        {
            get
            {
                if (SessionController == null || SessionController.ConnectedSensor == null)
                    return null;
                return SessionController.ConnectedSensor.ActiveProgram;
            }
        }

        /// <summary>
        /// Adds and removes both rebuild the whole list rather than changing one item.
        /// </summary>
        private void program_FunctionsChanged(object sender, FunctionEventArgs args)
        {
            FillList();
        }

        /// <summary>
        /// Lists the program's functions and keeps the selection if the function is still there.
        /// </summary>
        private void FillList()
        {
            Program program = ActiveProgram;
            // Captured before the items are cleared, because Selection is reassigned below and may
            // become null.
            Function selected = selection;
            filling = true;
            functionListView.BeginUpdate();
            functionListView.Items.Clear();
            if (program != null)
            {
                foreach (Function function in program.Functions)
                {
                    ListViewItem item = new ListViewItem(new string[] { function.Name, function.TypeName });
                    item.Tag = function;
                    functionListView.Items.Add(item);
                }
            }
            functionListView.EndUpdate();
            filling = false;
            // Contains decides whether the old selection survives. For example, after its function
            // was removed, Selection becomes null and the panel is emptied.
            if (program == null || !program.Functions.Contains(selected))
                selected = null;
            Selection = selected;
        }

        /// <summary>
        /// Editing needs at least user level 30 and no live video. Adding stops at the sensor's
        /// maximum function count.
        /// </summary>
        private void UpdateControls()
        {
            Program program = ActiveProgram;
            // The && chain reads SessionController.ConnectedSensor only when program is non-null,
            // and ActiveProgram is non-null only when a sensor is connected.
            bool canEdit = program != null && !LiveVideoEnabled && SessionController.ConnectedSensor.CurrentUserLevel >= (int)UserEntry.UserLevelType.ProcessEdit;
            // With a maximum of 8 and 8 functions already in the program, Add stays disabled until
            // one is removed.
            addButton.Enabled = canEdit && program.Functions.Count < SessionController.ConnectedSensor.MaximumFunctionCount;
            removeButton.Enabled = canEdit && selection != null;
            renameButton.Enabled = canEdit && selection != null;
            testButton.Enabled = canEdit && selection != null;
            functionListView.LabelEdit = canEdit;
            if (functionPanel != null)
                functionPanel.Enabled = canEdit;
        }

        /// <summary>
        /// True if a function of the program other than <paramref name="except"/> has this name.
        /// </summary>
        private bool IsNameTaken(string name, Function except)
        {
            // Names are compared with ==, an ordinal, case-sensitive test, so "Edge" and "edge"
            // count as different. The search runs over AllFunctions, not over the Functions
            // collection the list is built from.
            foreach (Function function in ActiveProgram.AllFunctions)
                if (function != except && function.Name == name)
                    return true;
            return false;
        }

        /// <summary>
        /// Adds a function of the given type and selects it. Returns null if the name is taken or
        /// the sensor refused the function.
        /// </summary>
        private Function AddFunction(short typeCode, string name)
        {
            // The same error text is shown for a taken name and for a refusal by the program.
            if (IsNameTaken(name, null))
            {
                ErrorBox.Show(Resources.CreateFunctionError);
                return null;
            }
            Function function = ActiveProgram.AddFunction(typeCode, name, null, null);
            if (function == null)
            {
                ErrorBox.Show(Resources.CreateFunctionError);
                return null;
            }
            // The list is rebuilt before selecting, so an item tagged with the new function exists
            // for the setter to select.
            FillList();
            Selection = function;
            return function;
        }

        /// <summary>
        /// Renames the function. Returns false for an empty name or one that another function has.
        /// </summary>
        private bool RenameFunction(Function function, string name)
        {
            // The list keeps the old name when this refuses.
            if (name == null || name.Trim().Length == 0 || IsNameTaken(name, function))
                return false;
            // Only a null, empty or whitespace name is refused, and the text is stored untrimmed.
            // Keeping the function's own name passes, because IsNameTaken skips that function.
            function.Name = name;
            // Commit comes after the assignment, so the new name is written out only once both
            // checks have passed.
            function.Commit();
            return true;
        }

        private void functionListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skipped while code is changing items, because the Selection setter already handled
            // that change.
            if (filling)
                return;
            Function function = null;
            if (functionListView.SelectedItems.Count > 0)
                function = functionListView.SelectedItems[0].Tag as Function;
            // The guard keeps a reselect of the current function from rerunning the panel and
            // session updates.
            if (function != selection)
                Selection = function;
        }

        /// <summary>
        /// The type list offers the sensor's supported functions that this program knows, then its
        /// universal functions.
        /// </summary>
        private void addButton_Click(object sender, EventArgs e)
        {
            SensorGlobal sensor = SessionController.ConnectedSensor;
            List<FunctionBuilder> builders = new List<FunctionBuilder>();
            // Each supported code is cast to short. Codes that FunctionFactory has no type for are
            // left out of the offer.
            foreach (int typeCode in sensor.SupportedFunctions)
                if (FunctionFactory.IsTypeAvailable((short)typeCode))
                    builders.Add(FunctionFactory.BuilderForTypeCode((short)typeCode));
            // The universal type list and name list are read with the same index, so entry i of
            // one must describe entry i of the other.
            for (int i = 0; i < sensor.UniversalFunctionsTypeList.Length; i++)
                builders.Add(new UniversalFunctionBuilder((short)sensor.UniversalFunctionsTypeList[i], sensor.UniversalFunctionsTypeNameList[i]));

            using (CreateFunctionForm form = new CreateFunctionForm())
            {
                form.Edited = ActiveProgram;
                form.MaxFunctionNameLength = sensor.StringMaxLength;
                // The four arrays come from the same builder list in the same order, so index i in
                // each describes one type.
                form.FunctionTypeNames = builders.ConvertAll(b => b.TypeName).ToArray();
                form.FunctionTypes = builders.ConvertAll(b => b.TypeCode).ToArray();
                form.FunctionClasses = builders.ConvertAll(b => b.Classes).ToArray();
                form.FunctionImages = builders.ConvertAll(b => b.Icon).ToArray();
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;
                // The return value is not needed here, because AddFunction already shows any error
                // and selects the new function.
                AddFunction(form.FunctionType, form.FunctionName);
            }
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            // Selection is cleared before removal so the panel and session stop referring to the
            // function being removed. FillList then rebuilds the list without it.
            Function function = selection;
            Selection = null;
            ActiveProgram.RemoveFunction(function);
            FillList();
        }

        private void renameButton_Click(object sender, EventArgs e)
        {
            // BeginEdit takes effect only while LabelEdit is on, and UpdateControls ties LabelEdit
            // to the same rights as this button.
            if (functionListView.SelectedItems.Count > 0)
                functionListView.SelectedItems[0].BeginEdit();
        }

        private void functionListView_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // e.Item is the index of the edited item in functionListView.Items.
            Function function = functionListView.Items[e.Item].Tag as Function;
            // A null label means the edit was left unchanged.
            if (e.Label == null || function == null)
                return;
            if (!RenameFunction(function, e.Label))
                e.CancelEdit = true;
        }

        private void testButton_Click(object sender, EventArgs e)
        {
            // testButton is disabled without a selection; this check covers a click that arrives
            // anyway.
            if (selection == null)
                return;
            CancelableFunctionEventArgs args = new CancelableFunctionEventArgs(selection);
            OnTesting(args);
            if (args.Cancel)
                return;
            selection.StartTestCycle();
        }

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private ListView functionListView;
        private ColumnHeader nameColumnHeader;
        private ColumnHeader typeColumnHeader;
        private Button addButton;
        private Button removeButton;
        private Button renameButton;
        private Button testButton;

        /// <summary>
        /// InitializeComponent never assigns components, so only base.Dispose does work here.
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
        /// Details view with full-row select and MultiSelect off gives one selectable row per
        /// function. HideSelection off keeps that row highlighted when focus moves elsewhere.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FunctionListEditor));
            this.functionListView = new System.Windows.Forms.ListView();
            this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.typeColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.addButton = new System.Windows.Forms.Button();
            this.removeButton = new System.Windows.Forms.Button();
            this.renameButton = new System.Windows.Forms.Button();
            this.testButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // functionListView
            // 
            resources.ApplyResources(this.functionListView, "functionListView");
            this.functionListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumnHeader,
            this.typeColumnHeader});
            this.functionListView.FullRowSelect = true;
            this.functionListView.HideSelection = false;
            this.functionListView.MultiSelect = false;
            this.functionListView.Name = "functionListView";
            this.functionListView.UseCompatibleStateImageBehavior = false;
            this.functionListView.View = System.Windows.Forms.View.Details;
            this.functionListView.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.functionListView_AfterLabelEdit);
            this.functionListView.SelectedIndexChanged += new System.EventHandler(this.functionListView_SelectedIndexChanged);
            // 
            // nameColumnHeader
            // 
            resources.ApplyResources(this.nameColumnHeader, "nameColumnHeader");
            // 
            // typeColumnHeader
            // 
            resources.ApplyResources(this.typeColumnHeader, "typeColumnHeader");
            // 
            // addButton
            // 
            resources.ApplyResources(this.addButton, "addButton");
            this.addButton.Name = "addButton";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // removeButton
            // 
            resources.ApplyResources(this.removeButton, "removeButton");
            this.removeButton.Name = "removeButton";
            this.removeButton.UseVisualStyleBackColor = true;
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // renameButton
            // 
            resources.ApplyResources(this.renameButton, "renameButton");
            this.renameButton.Name = "renameButton";
            this.renameButton.UseVisualStyleBackColor = true;
            this.renameButton.Click += new System.EventHandler(this.renameButton_Click);
            // 
            // testButton
            // 
            resources.ApplyResources(this.testButton, "testButton");
            this.testButton.Image = global::Sensor.Properties.Resources.FunctionTest;
            this.testButton.Name = "testButton";
            this.testButton.UseVisualStyleBackColor = true;
            this.testButton.Click += new System.EventHandler(this.testButton_Click);
            // 
            // FunctionListEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.functionListView);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.removeButton);
            this.Controls.Add(this.renameButton);
            this.Controls.Add(this.testButton);
            this.Name = "FunctionListEditor";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
