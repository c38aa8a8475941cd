/*
 * Dialog for entering a program name. The name is checked against the names in Programs and
 * against characters not allowed in file names. The check runs on every text change, and the OK
 * button is enabled only for a name that is unique, allowed and not blank. The caller sets
 * MaxProgramNameLength, ProgramName, RenameName and Programs before showing the dialog. Load
 * copies the length and name into the text box, and OK copies the text back into ProgramName.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Sensor.Model;
using Foundation;
using Sensor.Properties;

namespace Sensor.Forms
{
    public partial class NewProgramForm : Form
    {
        int maxProgramNameLength;
        /// <summary>
        /// Name of the program being renamed. Text equal to it is not treated as a duplicate, so an
        /// unchanged name is still accepted.
        /// </summary>
        string _renameName;
        string _programName;
        IList<ProgramReference> programs = new List<ProgramReference>();

        public NewProgramForm()
        {
            this.InitializeComponent();
            // At this point the list and the text are both empty, so OK starts out disabled.
            validateProgramname();
        }

        public int MaxProgramNameLength
        {
            get { return this.maxProgramNameLength; }
            set { this.maxProgramNameLength = value; }
        }

        public string RenameName
        {
            get { return this._renameName; }
            set { this._renameName = value; }
        }

        public string ProgramName
        {
            get { return this._programName; }
            set { this._programName = value; }
        }

        public IList<ProgramReference> Programs
        {
            get { return programs; }
            set { programs = value; }
        }

        private void OnOKButtonClick(object sender, EventArgs e)
        {
            ProgramName = this.programNameTextBox.Text;
        }

        private void programNameTextBox_TextChanged(object sender, EventArgs e)
        {
            validateProgramname();
        }

        private void validateProgramname()
        {
            bool valid = true;
            foreach(ProgramReference p in programs)
            {
                // For example, with Programs holding "A" and RenameName "A", the text "A" stays
                // valid. With RenameName null, the text "A" is a duplicate.
                if((p.Name == this.programNameTextBox.Text) &&
                    this._renameName != this.programNameTextBox.Text)
                {
                    valid = false;
                }
            }

            if (!valid)
            {
                this.errorProvider.SetError(  programNameTextBox, 
                                        Sensor.Properties.Resources.ProgramnameAlreadyExists);
            }
            else
            {
                // Runs only when there is no duplicate, so at most one error message is shown.
                foreach (char c in Path.GetInvalidFileNameChars())
                {
                    if (programNameTextBox.Text.Contains(c.ToString()))
                    {
                        valid = false;
                    }
                }
                
                if (!valid)
                {
                    string invalidchars = "";
                    foreach (char c in Path.GetInvalidFileNameChars())
                    {
                        // Control characters are left out of the message because they cannot be
                        // displayed. Each remaining character is preceded by three spaces.
                        if (!Char.IsControl(c))
                            invalidchars += "   " + c.ToString();
                    }

                    this.errorProvider.SetError(programNameTextBox,
                        Sensor.Properties.Resources.InvalidFileNameError + invalidchars);
                }
            }
            
            if (valid)
            {
                this.errorProvider.SetError(this.programNameTextBox, "");
            }

            // A blank or whitespace-only name disables OK but shows no error icon.
            if (programNameTextBox.Text.Trim().Equals(String.Empty))
            {
                valid = false;
            }
            OKButton.Enabled = valid;
        }

        private void NewProgramForm_Load(object sender, EventArgs e)
        {
            this.programNameTextBox.UTF8MaxLength = this.maxProgramNameLength;
            // Setting Text raises TextChanged, so the preset name is validated against the list
            // the caller supplied.
            this.programNameTextBox.Text = this._programName;
        }
    }
}
