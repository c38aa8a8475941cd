namespace Sensor.Forms.Views
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Asks for the name of a new user view. OK stays disabled while the name is empty, names a
    /// listed view, cannot be a file name or names a view file that already exists.
    /// </summary>
    public partial class ViewSaveAsForm : Form
    {
        private Dictionary<string, string> viewList;
        private string viewDirectory;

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
    }
}
