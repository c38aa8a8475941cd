namespace Sensor.Forms.Views
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Asks for the name of a new user view. OK stays disabled while the name is empty, names a
    /// listed view, cannot be a file name or names a view file that already exists.
    /// </summary>
    public class ViewSaveAsForm : Form
    {
        private Dictionary<string, string> viewList;
        private string viewDirectory;
        protected TextBox nameTextBox;
        protected Button okButton;
        protected Button cancelButton;

        public ViewSaveAsForm(Dictionary<string, string> viewList, string viewDirectory)
        {
            this.viewList = viewList;
            this.viewDirectory = viewDirectory;
            InitializeComponent();
            updateOkButton(this, EventArgs.Empty);
        }

        public string ViewName
        {
            get { return nameTextBox.Text.Trim(); }
        }

        private void updateOkButton(object sender, EventArgs e)
        {
            string name = ViewName;
            okButton.Enabled = name.Length > 0 && !viewList.ContainsKey(name)
                && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 && name.IndexOfAny(new char[] { '\\', ':', '*', '?', '"', '<', '>', '|' }) < 0
                && !File.Exists(Path.Combine(viewDirectory, name + ".svx"));
        }

        private void InitializeComponent()
        {
            Label nameLabel = new Label();
            nameTextBox = new TextBox();
            okButton = new Button();
            cancelButton = new Button();

            nameLabel.Text = "Name of the view:";
            nameLabel.Location = new Point(12, 15);
            nameLabel.AutoSize = true;
            nameTextBox.Location = new Point(120, 12);
            nameTextBox.Size = new Size(180, 20);
            nameTextBox.TabIndex = 0;
            nameTextBox.TextChanged += updateOkButton;
            okButton.Text = "OK";
            okButton.Location = new Point(144, 80);
            okButton.TabIndex = 2;
            okButton.DialogResult = DialogResult.OK;
            cancelButton.Text = "Cancel";
            cancelButton.Location = new Point(225, 80);
            cancelButton.TabIndex = 3;
            cancelButton.DialogResult = DialogResult.Cancel;

            Text = "Save view as";
            ClientSize = new Size(312, 115);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { nameLabel, nameTextBox, okButton, cancelButton });
        }
    }
}
