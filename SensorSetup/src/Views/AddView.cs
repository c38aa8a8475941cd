namespace Sensor.Forms.Views
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Adds a user view as a copy of a listed view (its layout and tool strips) under a new name
    /// in the user's view folder. The copy can be edited and deleted, like a view saved with
    /// "Save view as".
    /// </summary>
    public partial class AddView : ViewSaveAsForm
    {
        private Dictionary<string, string> viewList;
        private string viewDirectory;
        private View newView;

        public AddView(Dictionary<string, string> viewList, string activeViewName, string viewDirectory)
            : base(viewList, viewDirectory)
        {
            this.viewList = viewList;
            this.viewDirectory = viewDirectory;

            InitializeComponent();
            foreach (string name in viewList.Keys)
                baseViewComboBox.Items.Add(name);
            baseViewComboBox.SelectedItem = activeViewName;
            if (baseViewComboBox.SelectedIndex < 0 && baseViewComboBox.Items.Count > 0)
                baseViewComboBox.SelectedIndex = 0;
        }

        public View NewView
        {
            get { return newView; }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            try
            {
                Directory.CreateDirectory(viewDirectory);
                newView = View.Clone(ViewName, viewList[(string)baseViewComboBox.SelectedItem], Path.Combine(viewDirectory, ViewName + ".svx"));
                if (newView.ViewType == ViewType.Offline || newView.ViewType == ViewType.Online)
                    newView.ViewType = ViewType.UserDefined;
                newView.DeleteAllowed = true;
                newView.EditAllowed = true;
                newView.SaveXml();
            }
            catch (Exception)
            {
                ErrorBox.Show(this, Properties.Resources.SaveViewError);
                DialogResult = DialogResult.None;
            }
        }
    }
}
