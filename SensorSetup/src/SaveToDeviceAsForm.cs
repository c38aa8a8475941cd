/*
 * Shows a dialog where the user picks a name, and optionally a numeric ID, for saving a program
 * among a list of existing program references. The caller sets Programs, FileName,
 * MaxProgramNameLength and PlcID before showing the form, because Load applies them once: it sets
 * the name length limit, builds the sorted list with name and ID columns, and fills the ID
 * controls. After that, selecting a list entry copies its name into the text box, and its ID too
 * when IDs are shown. Each change of the name, the ID or the no-ID box reruns checkValue, which
 * enables or disables Save. Save settles which program shares the typed name, asks before
 * overwriting, and on success sets DialogResult to OK, after which the caller reads FileName,
 * PlcID, OverrideFile and ProgramToOverride.
 */
using Sensor.Model;
using Sensor.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sensor.Forms
{
    public class SaveToDeviceAsForm : Form
    {
        private IContainer components;

        private ListView programListView;

        private ColumnHeader nameHeader;

        private ColumnHeader identifierHeader;

        private Button saveButton;

        private Button cancelButton;

        private Foundation.Forms.UTF8TextBox filenameUtf8TextBox;

        /// <summary>
        /// The sorted list that the view shows and that save, getNextFreePlcId and IsBadPlcId
        /// search.
        /// </summary>
        private List<ProgramReference> programs;

        /// <summary>
        /// Stays 0 unless set before Load, where it replaces the designer's limit of 32767.
        /// </summary>
        private int maxProgramNameLength;

        /// <summary>
        /// Set by save only after the user confirms the overwrite.
        /// </summary>
        private bool overrideFile = false;

        /// <summary>
        /// Set by save whenever some program has the typed name, even if the overwrite is then
        /// declined.
        /// </summary>
        private ProgramReference programToOverride = null;

        Label plcIdLabel;
        private CheckBox noPlcIdCheckBox;
        private NumericUpDown plcIdNumericUpDown;
        private ErrorProvider errorProvider;
        /// <summary>
        /// Holds the ID given through PlcID until Load applies it. It is also the spinner fallback
        /// when a selected program has no ID.
        /// </summary>
        short plcID;
        /// <summary>
        /// Tells checkValue, Load and the selection handler whether the ID controls take part.
        /// </summary>
        bool plcIdEnabled;

        /// <summary>
        /// Starts with an empty list, so nothing is shown unless Programs is set before Load.
        /// </summary>
        public SaveToDeviceAsForm()
            : this(new List<ProgramReference>())
        {
        }

        public SaveToDeviceAsForm(IList<ProgramReference> programs)
        {
            // The argument must be a List<ProgramReference>. It is not copied, so the sort also
            // reorders the caller's list.
            this.programs = (List<ProgramReference>)programs;
            this.programs.Sort();

            this.InitializeComponent();
            // The ID controls stay hidden until PlcID is set to zero or more.
            enablePlcID(false);
        }

        public IList<ProgramReference> Programs
        {
            get
            {
                return this.programs;
            }
            // This does not rebuild the view. Items are built only at Load, so a list set later is
            // searched by save but not shown.
            set
            {
                this.programs = (List<ProgramReference>)value;
                this.programs.Sort();
            }
        }

        public bool HasSelection
        {
            get
            {
                return this.Selection != null;
            }
        }

        public ProgramReference Selection
        {
            get
            {
                ProgramReference programReference = null;
                // The list allows only one selection, so the first selected item is the whole
                // selection.
                if (this.programListView.SelectedItems.Count > 0)
                {
                    // Tag holds the ProgramReference put there by CreateProgramListViewItem.
                    programReference = this.programListView.SelectedItems[0].Tag as ProgramReference;
                }
                return programReference;
            }
        }

        /// <summary>
        /// Setting this raises TextChanged and so reruns checkValue. A non-empty name also stops
        /// Load from preselecting the active program.
        /// </summary>
        public string FileName
        {
            get
            {
                return this.filenameUtf8TextBox.Text;
            }
            set
            {
                this.filenameUtf8TextBox.Text = value;
            }
        }

        public ProgramReference ProgramToOverride
        {
            get
            {
                return this.programToOverride;
            }
        }

        public bool OverrideFile
        {
            get
            {
                return this.overrideFile;
            }
        }

        public int MaxProgramNameLength
        {
            get
            {
                return this.maxProgramNameLength;
            }
            set
            {
                this.maxProgramNameLength = value;
            }
        }

        /// <summary>
        /// Gets or sets the PLC ID.
        /// </summary>
        public short PlcID
        {
            get
            {
                // Returns 0 when "no ID" is ticked, even if the ID controls are hidden.
                if (noPlcIdCheckBox.Checked)
                {
                    return (short)0;
                }
                // The spinner's range of 1 to 32767 fits in a short, so this cast cannot overflow.
                return (short)plcIdNumericUpDown.Value;
            }
            // A negative value hides the ID controls. Any other value shows them and is applied at
            // Load, so it must be set before the form is shown. Zero means "no ID" and ticks the
            // check box.
            set
            {
                if (value < 0)
                {
                    this.enablePlcID(false);
                }
                else
                {
                    this.enablePlcID(true);
                    plcID = value;
                }
            }
        }

        private void SaveToDeviceAsForm_Load(object sender, EventArgs e)
        {
            // The length limit is applied only here, so MaxProgramNameLength must be set before
            // the form is shown.
            this.filenameUtf8TextBox.UTF8MaxLength = this.maxProgramNameLength;
 
            this.RegenerateListViewItems();
            
            // This runs after the list is filled, so these values replace any that a selection
            // made during filling put into the ID controls.
            if (plcIdEnabled)
            {
                noPlcIdCheckBox.Checked = (plcID == 0);

                // The spinner's Minimum is 1, so a stored ID of 0 or less cannot be shown. It is
                // replaced by the lowest unused ID, e.g. 3 when existing programs use 1, 2 and 4.
                if (plcID <= 0)
                    plcID = getNextFreePlcId();

                this.plcIdNumericUpDown.Value = plcID;
            }
        }

        /// <summary>
        /// The second column shows the ID text, and the Tag lets Selection map the row back to its
        /// program.
        /// </summary>
        private ListViewItem CreateProgramListViewItem(ProgramReference program)
        {
            return new ListViewItem
            {
                Text = program.Name,
                SubItems = { program.PlcIdAsString },
                Tag = program,
                Selected = false
            };
        }

        private void RegenerateListViewItems()
        {
            // The previous selection is found again by Key after the items are rebuilt.
            short selectedProgramKey = HasSelection ? Selection.Key : Sensor.IO.DomainID.NoDomain;

            // Repainting is suspended while the items are cleared and rebuilt, and EndUpdate
            // resumes it.
            this.programListView.BeginUpdate();
            this.programListView.Items.Clear();

            foreach (ProgramReference program in this.programs)
            {
                ListViewItem item = this.CreateProgramListViewItem(program);
                
                if (program.Key == selectedProgramKey)
                {
                    item.Selected = true;
                }

                this.programListView.Items.Add(item);

                // The active program is preselected only when no name has been typed yet.
                if (program.IsActive && this.filenameUtf8TextBox.Text == "")
                {
                    item.Selected = true;
                    item.EnsureVisible();
                }
            }
            this.programListView.EndUpdate();
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            save();
        }

        private void save()
        {
            // Counts exact, case-sensitive name matches. For example, two programs named "A" with
            // "A" typed give 2.
            int num = 0;
            
            foreach (ProgramReference reference in this.programs)
            {
                if (reference.Name == this.FileName)
                {
                    num++;
                    // This keeps the last program with that name. The block below replaces it when
                    // there are duplicates.
                    this.programToOverride = reference;
                }
            }

            // When several programs share the name, the list selection decides which one is
            // overwritten. Without a matching selection, saving is refused.
            if (num > 1)
            {
                if ((this.Selection == null) || (this.Selection.Name != this.FileName))
                {
                    MessageBox.Show(string.Format(Resources.ConfirmSeveralOverride, this.FileName), base.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                this.programToOverride = this.Selection;
            }
            if (num > 0)
            {
                // The default button is No, so pressing Enter does not overwrite.
                if (MessageBox.Show(string.Format(Resources.ConfirmOverride, this.FileName), base.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return;
                }
                // This is set only after the user confirms. Callers read it together with
                // ProgramToOverride.
                this.overrideFile = true;
            }
            // Setting DialogResult closes the modal dialog. The early returns above leave it open
            // so the user can change the name.
            base.DialogResult = DialogResult.OK;
        }

        private void programListView_DoubleClick(object sender, EventArgs e)
        {
            if (this.Selection == null)
            {
                return;
            }

            // Saving right away with the clicked name still goes through the overwrite
            // confirmation.
            this.filenameUtf8TextBox.Text = this.Selection.Name;
            // The same path as the Save button, so duplicate names and the confirmation are
            // handled alike.
            save();
        }

        private void programListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.Selection == null)
            {
                return;
            }

            // This raises TextChanged, so checkValue runs with the new name before the ID below is
            // set.
            this.filenameUtf8TextBox.Text = this.Selection.Name;

            if (plcIdEnabled)
            {
                // A program without an ID keeps the form's own ID in the spinner, because 0 is
                // below the spinner's Minimum.
                if (Selection.PlcID == 0)
                {
                    noPlcIdCheckBox.Checked = true;
                    // For example, a stored plcID of 0 shows as 1, the spinner Minimum.
                    plcIdNumericUpDown.Value = Math.Max(plcID, plcIdNumericUpDown.Minimum);
                }
                else 
                {
                    noPlcIdCheckBox.Checked = false;
                    // Setting Value raises ValueChanged, which checks this ID against the other
                    // programs.
                    plcIdNumericUpDown.Value = Selection.PlcID;
                }
            }
           
        }

        private void filenameUtf8TextBox_TextChanged(object sender, EventArgs e)
        {
            checkValue();
        }

        /// <summary>
        /// Scans upward from 1 and returns the first ID that no listed program uses. For example,
        /// programs with IDs 2 and 5 give 1.
        /// </summary>
        short getNextFreePlcId()
        {
            for (short i = 1; i <= short.MaxValue; i++)
            {
                if (programsContainsPlcID(i) == false)
                    return i;
            }

            return short.MaxValue;
        }

        /// <summary>
        /// A linear search over every program's ID. It is called once per candidate by
        /// getNextFreePlcId.
        /// </summary>
        bool programsContainsPlcID(short plcId)
        {
            foreach (ProgramReference item in programs)
            {
                if (item.PlcID == plcId)
                    return true;
            }

            return false;
        }

        private void noPlcIdCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // With no ID chosen, the spinner is greyed out but keeps its value for when the box is
            // cleared.
            plcIdNumericUpDown.Enabled = (noPlcIdCheckBox.Checked == false);
            checkValue();
        }

        private void plcIdNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            checkValue();
        }

        /// <summary>
        /// The single place that decides Save's enabled state. It runs on every name, check box and
        /// spinner change.
        /// </summary>
        void checkValue()
        {
            // Save stays disabled while the name is empty or the chosen ID clashes with another
            // program.
            if (plcIdEnabled && noPlcIdCheckBox.Checked == false && IsBadPlcId())
            {
                // The error icon appears next to the spinner. The empty string in the else branch
                // removes it.
                errorProvider.SetError(plcIdNumericUpDown, Resources.PlcIdInUse);
                saveButton.Enabled = false;
            }
            else
            {
                errorProvider.SetError(plcIdNumericUpDown, string.Empty);
                saveButton.Enabled = filenameUtf8TextBox.Text != string.Empty;
            }
        }

        /// <summary>
        /// For example, with program "A" using ID 3, typing "B" with ID 3 is bad, while typing "A"
        /// with ID 3 is fine.
        /// </summary>
        bool IsBadPlcId()
        {
            // An ID counts as taken only when a program with a different name uses it, so saving
            // over a program keeps its own ID.
            foreach (ProgramReference item in programs)
            {
                if (item.PlcID == (short)plcIdNumericUpDown.Value
                    && item.Name != filenameUtf8TextBox.Text)
                    return true;
            }

            return false;
        }

        void enablePlcID(bool enable)
        {
            // When disabled, checkValue skips the ID clash check.
            this.plcIdEnabled = enable;

            // The label, spinner and check box are shown or hidden together.
            this.plcIdLabel.Visible = enable;
            this.plcIdNumericUpDown.Visible = enable;
            this.noPlcIdCheckBox.Visible = enable;
        }

        /// <summary>
        /// components owns the ErrorProvider, so disposing it releases that too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Text and layout come from the form's resources. The spinner is limited to 1 to 32767 and
        /// starts at 1. The list allows one selection, Enter clicks Save, and Cancel closes the
        /// form with DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveToDeviceAsForm));
            System.Windows.Forms.Label fileNameLabel;
            this.programListView = new System.Windows.Forms.ListView();
            this.nameHeader = new System.Windows.Forms.ColumnHeader();
            this.identifierHeader = new System.Windows.Forms.ColumnHeader();
            this.saveButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.filenameUtf8TextBox = new Foundation.Forms.UTF8TextBox();
            this.plcIdLabel = new System.Windows.Forms.Label();
            this.noPlcIdCheckBox = new System.Windows.Forms.CheckBox();
            this.plcIdNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            fileNameLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.plcIdNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // fileNameLabel
            // 
            resources.ApplyResources(fileNameLabel, "fileNameLabel");
            this.errorProvider.SetError(fileNameLabel, resources.GetString("fileNameLabel.Error"));
            this.errorProvider.SetIconAlignment(fileNameLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("fileNameLabel.IconAlignment"))));
            this.errorProvider.SetIconPadding(fileNameLabel, ((int)(resources.GetObject("fileNameLabel.IconPadding"))));
            fileNameLabel.Name = "fileNameLabel";
            // 
            // programListView
            // 
            resources.ApplyResources(this.programListView, "programListView");
            this.programListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameHeader,
            this.identifierHeader});
            this.errorProvider.SetError(this.programListView, resources.GetString("programListView.Error"));
            this.programListView.FullRowSelect = true;
            this.programListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.programListView.HideSelection = false;
            this.errorProvider.SetIconAlignment(this.programListView, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("programListView.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.programListView, ((int)(resources.GetObject("programListView.IconPadding"))));
            this.programListView.MultiSelect = false;
            this.programListView.Name = "programListView";
            this.programListView.UseCompatibleStateImageBehavior = false;
            this.programListView.View = System.Windows.Forms.View.Details;
            this.programListView.SelectedIndexChanged += new System.EventHandler(this.programListView_SelectedIndexChanged);
            this.programListView.DoubleClick += new System.EventHandler(this.programListView_DoubleClick);
            // 
            // nameHeader
            // 
            resources.ApplyResources(this.nameHeader, "nameHeader");
            // 
            // identifierHeader
            // 
            resources.ApplyResources(this.identifierHeader, "identifierHeader");
            // 
            // saveButton
            // 
            resources.ApplyResources(this.saveButton, "saveButton");
            this.errorProvider.SetError(this.saveButton, resources.GetString("saveButton.Error"));
            this.errorProvider.SetIconAlignment(this.saveButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("saveButton.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.saveButton, ((int)(resources.GetObject("saveButton.IconPadding"))));
            this.saveButton.Name = "saveButton";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.errorProvider.SetError(this.cancelButton, resources.GetString("cancelButton.Error"));
            this.errorProvider.SetIconAlignment(this.cancelButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("cancelButton.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.cancelButton, ((int)(resources.GetObject("cancelButton.IconPadding"))));
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // filenameUtf8TextBox
            // 
            resources.ApplyResources(this.filenameUtf8TextBox, "filenameUtf8TextBox");
            this.errorProvider.SetError(this.filenameUtf8TextBox, resources.GetString("filenameUtf8TextBox.Error"));
            this.errorProvider.SetIconAlignment(this.filenameUtf8TextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("filenameUtf8TextBox.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.filenameUtf8TextBox, ((int)(resources.GetObject("filenameUtf8TextBox.IconPadding"))));
            this.filenameUtf8TextBox.Name = "filenameUtf8TextBox";
            this.filenameUtf8TextBox.UTF8MaxLength = 32767;
            this.filenameUtf8TextBox.TextChanged += new System.EventHandler(this.filenameUtf8TextBox_TextChanged);
            // 
            // plcIdLabel
            // 
            resources.ApplyResources(this.plcIdLabel, "plcIdLabel");
            this.errorProvider.SetError(this.plcIdLabel, resources.GetString("plcIdLabel.Error"));
            this.errorProvider.SetIconAlignment(this.plcIdLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("plcIdLabel.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.plcIdLabel, ((int)(resources.GetObject("plcIdLabel.IconPadding"))));
            this.plcIdLabel.Name = "plcIdLabel";
            // 
            // noPlcIdCheckBox
            // 
            resources.ApplyResources(this.noPlcIdCheckBox, "noPlcIdCheckBox");
            this.errorProvider.SetError(this.noPlcIdCheckBox, resources.GetString("noPlcIdCheckBox.Error"));
            this.errorProvider.SetIconAlignment(this.noPlcIdCheckBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("noPlcIdCheckBox.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.noPlcIdCheckBox, ((int)(resources.GetObject("noPlcIdCheckBox.IconPadding"))));
            this.noPlcIdCheckBox.Name = "noPlcIdCheckBox";
            this.noPlcIdCheckBox.UseVisualStyleBackColor = true;
            this.noPlcIdCheckBox.CheckedChanged += new System.EventHandler(this.noPlcIdCheckBox_CheckedChanged);
            // 
            // plcIdNumericUpDown
            // 
            resources.ApplyResources(this.plcIdNumericUpDown, "plcIdNumericUpDown");
            this.errorProvider.SetError(this.plcIdNumericUpDown, resources.GetString("plcIdNumericUpDown.Error"));
            this.errorProvider.SetIconAlignment(this.plcIdNumericUpDown, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("plcIdNumericUpDown.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.plcIdNumericUpDown, ((int)(resources.GetObject("plcIdNumericUpDown.IconPadding"))));
            this.plcIdNumericUpDown.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this.plcIdNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.plcIdNumericUpDown.Name = "plcIdNumericUpDown";
            this.plcIdNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.plcIdNumericUpDown.ValueChanged += new System.EventHandler(this.plcIdNumericUpDown_ValueChanged);
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            resources.ApplyResources(this.errorProvider, "errorProvider");
            // 
            // SaveToDeviceAsForm
            // 
            this.AcceptButton = this.saveButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.plcIdNumericUpDown);
            this.Controls.Add(this.noPlcIdCheckBox);
            this.Controls.Add(this.plcIdLabel);
            this.Controls.Add(fileNameLabel);
            this.Controls.Add(this.filenameUtf8TextBox);
            this.Controls.Add(this.programListView);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.cancelButton);
            this.Name = "SaveToDeviceAsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.SaveToDeviceAsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.plcIdNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
