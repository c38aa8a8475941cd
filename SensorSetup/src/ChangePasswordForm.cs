namespace Sensor.Forms
{
    using System;
    using System.Windows.Forms;
    using Sensor.Core;

    /// <summary>
    /// Changes the name and the password of a user of the connected device. The password of the
    /// logged-in user authorizes the change. After a successful change the device stores its
    /// password file.
    /// </summary>
    public partial class ChangePasswordForm : Form
    {
        private CommandController commandController;

        public ChangePasswordForm(CommandController commandController)
        {
            this.commandController = commandController;
            InitializeComponent();
            foreach (UserEntry user in commandController.SessionController.ConnectedSensor.UserList)
            {
                userComboBox.Items.Add(user);
                if (user.Equals(commandController.SessionController.ConnectedSensor.CurrentUser))
                    userComboBox.SelectedItem = user;
            }
            if (userComboBox.SelectedIndex < 0 && userComboBox.Items.Count > 0)
                userComboBox.SelectedIndex = 0;
        }

        private void userComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UserEntry user = userComboBox.SelectedItem as UserEntry;
            userNameTextBox.Text = user == null ? "" : user.UserName;
        }

        private void passwordTextBox_TextChanged(object sender, EventArgs e)
        {
            okButton.Enabled = newPasswordTextBox.Text == confirmPasswordTextBox.Text;
        }

        /// <summary>
        /// A changed name is sent first, then a new password if one was entered. The dialog stays
        /// open when a change is refused.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            UserEntry user = userComboBox.SelectedItem as UserEntry;
            if (user == null) return;
            bool changed = false;
            if (userNameTextBox.Text != user.UserName)
            {
                if (!commandController.ChangeUserName(currentPasswordTextBox.Text, user, userNameTextBox.Text)) return;
                changed = true;
            }
            if (newPasswordTextBox.Text != "")
            {
                if (!commandController.ChangePassword(currentPasswordTextBox.Text, user, newPasswordTextBox.Text)) return;
                changed = true;
            }
            if (changed) commandController.SavePasswordFile();
            DialogResult = DialogResult.OK;
        }
    }
}
