/*
 * Edits two application settings, the UI culture and the work directory, through the
 * ApplicationSettingsBase passed to the constructor. Load fills the controls from the settings. OK
 * writes them back and closes, and Cancel closes without writing anything.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.Collections.Generic;
using System.Windows.Forms;

using Sensor.Properties;
using Foundation.Forms;
using Foundation.Globalization;


namespace Sensor.Forms
{
    public partial class PreferencesForm : Form
    {
        private ApplicationSettingsBase properties;

        public PreferencesForm(ApplicationSettingsBase properties)
        {
            this.InitializeComponent();
            this.properties = properties;
        }

        private void PreferencesForm_Load(object sender, EventArgs e)
        {
            getData();
        }

        private void getData()
        {
            List<CultureInfo> altCultures = new List<CultureInfo>();
            altCultures.Add(new CultureInfo("de-DE"));
            altCultures.Add(new CultureInfo("en-US"));

            CultureInfo culture = this.properties["UICulture"] as CultureInfo;

            // The installed culture entry is listed first, followed by the fixed alternatives. The
            // entry equal to the stored UICulture is selected. If several entries match, the last
            // match wins, and if none match, nothing is selected.
            CultureRef cultureRef = new InstalledCultureRef();
            int index = LanguageComboBox.Items.Add(cultureRef);
            if (culture.Equals(cultureRef.Culture))
                LanguageComboBox.SelectedIndex = index;

            foreach (CultureInfo altCulture in altCultures)
            {
                index = LanguageComboBox.Items.Add(new CultureRef(altCulture));
                if (culture.Equals(altCulture))
                    LanguageComboBox.SelectedIndex = index;
            }

            // The text box is read-only, so the work directory can only be changed with the browse
            // button.
            this.StorageTextbox.Text = this.properties["WorkDirectory"] as string;
        }

        private void setData()
        {
            this.properties["UICulture"] = (LanguageComboBox.SelectedItem as CultureRef).Culture;
            this.properties["WorkDirectory"] = this.StorageTextbox.Text;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            setData();
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void StorageButton_Click(object sender, EventArgs e)
        {
            // The dialog opens at the current directory, and its SelectedPath is copied back after
            // it closes.
            this.StorageBrowseDialog.SelectedPath = this.StorageTextbox.Text;
            this.StorageBrowseDialog.ShowDialog();
            this.StorageTextbox.Text = this.StorageBrowseDialog.SelectedPath;
        }

        private void adviceButton_Click(object sender, EventArgs e)
        {
            MessageBoxCheck.ResetAll();
        }
    }
}
