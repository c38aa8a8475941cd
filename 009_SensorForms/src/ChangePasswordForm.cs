namespace Sensor.Forms
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Sensor.Core;

    /// <summary>
    /// Changes the name and the password of a user of the connected device. The password of the
    /// logged-in user authorizes the change. After a successful change the device stores its
    /// password file.
    /// </summary>
    public class ChangePasswordForm : Form
    {
        private CommandController commandController;
        private ComboBox userComboBox;
        private TextBox currentPasswordTextBox;
        private TextBox userNameTextBox;
        private TextBox newPasswordTextBox;
        private TextBox confirmPasswordTextBox;
        private Button okButton;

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

        private TextBox addLine(string caption, int y, int tabIndex, bool password)
        {
            Label label = new Label();
            label.Text = caption;
            label.Location = new Point(12, y + 3);
            label.AutoSize = true;
            TextBox textBox = new TextBox();
            textBox.Location = new Point(140, y);
            textBox.Size = new Size(170, 20);
            textBox.TabIndex = tabIndex;
            textBox.UseSystemPasswordChar = password;
            Controls.Add(label);
            Controls.Add(textBox);
            return textBox;
        }

        private void InitializeComponent()
        {
            Label userLabel = new Label();
            userComboBox = new ComboBox();
            okButton = new Button();
            Button cancelButton = new Button();

            userLabel.Text = "User:";
            userLabel.Location = new Point(12, 15);
            userLabel.AutoSize = true;
            userComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            userComboBox.Location = new Point(140, 12);
            userComboBox.Size = new Size(170, 21);
            userComboBox.TabIndex = 0;
            userComboBox.SelectedIndexChanged += userComboBox_SelectedIndexChanged;
            Controls.Add(userLabel);
            Controls.Add(userComboBox);
            userNameTextBox = addLine("User name:", 42, 1, false);
            newPasswordTextBox = addLine("New password:", 70, 2, true);
            confirmPasswordTextBox = addLine("Confirm password:", 98, 3, true);
            currentPasswordTextBox = addLine("Your password:", 136, 4, true);
            newPasswordTextBox.TextChanged += passwordTextBox_TextChanged;
            confirmPasswordTextBox.TextChanged += passwordTextBox_TextChanged;
            okButton.Text = "OK";
            okButton.Location = new Point(154, 175);
            okButton.TabIndex = 5;
            okButton.Click += okButton_Click;
            cancelButton.Text = "Cancel";
            cancelButton.Location = new Point(235, 175);
            cancelButton.TabIndex = 6;
            cancelButton.DialogResult = DialogResult.Cancel;

            Text = "Change password";
            ClientSize = new Size(322, 210);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Controls.Add(okButton);
            Controls.Add(cancelButton);
        }
    }
}
