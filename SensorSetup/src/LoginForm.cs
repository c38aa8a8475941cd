/*
 * Modal dialog that lists the given users in a drop-down and preselects an administrator. After
 * the dialog returns OK, the caller reads the chosen User and the typed Password.
 */
namespace Sensor.Forms {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Sensor.Core;

	/// <summary>
	/// A form to login a specific user.
	/// </summary>
	public class LoginForm : Form {
		private const int AdministratorLevel = 100;

		private IContainer components;
		private Button cancelButton;
		private Button okButton;
		private Label userLabel;
		private ComboBox userComboBox;
		private TextBox passwordTextBox;
		private Label passwordLabel;

		/// <summary>
		/// Create a new login form instance.
		/// </summary>
		public LoginForm(List<UserEntry> userlist) {
			InitializeComponent();

			foreach (UserEntry ue in userlist) {
				userComboBox.Items.Add(ue);
				// If several entries have level 100 the last one stays selected; with none,
				// nothing is selected and User returns null.
				if (ue.UserLevel == AdministratorLevel) {
					userComboBox.SelectedItem = ue;
				}
			}
		}

		/// <summary>
		/// Gets the selected user entry.
		/// </summary>
		public UserEntry User {
			get {
				// The as cast yields null when no item is selected.
				return this.userComboBox.SelectedItem as UserEntry;
			}
		}

		/// <summary>
		/// Gets the entered password.
		/// </summary>
		public String Password {
			get {
				return this.passwordTextBox.Text;
			}
		}

		/// <summary>
		/// Setting DialogResult before Close makes ShowDialog return OK; okButton has no
		/// DialogResult of its own.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e) {
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void cancelButton_Click(object sender, EventArgs e) {
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(LoginForm));
			this.cancelButton = new Button();
			this.okButton = new Button();
			this.userLabel = new Label();
			this.userComboBox = new ComboBox();
			this.passwordTextBox = new TextBox();
			this.passwordLabel = new Label();
			this.SuspendLayout();
			// 
			// cancelButton
			// 
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
			// 
			// okButton
			// 
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.Name = "okButton";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new EventHandler(this.okButton_Click);
			// 
			// userLabel
			// 
			resources.ApplyResources(this.userLabel, "userLabel");
			this.userLabel.Name = "userLabel";
			// 
			// userComboBox
			// 
			resources.ApplyResources(this.userComboBox, "userComboBox");
			this.userComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.userComboBox.FormattingEnabled = true;
			this.userComboBox.Name = "userComboBox";
			// 
			// passwordTextBox
			// 
			resources.ApplyResources(this.passwordTextBox, "passwordTextBox");
			this.passwordTextBox.Name = "passwordTextBox";
			// 
			// passwordLabel
			// 
			resources.ApplyResources(this.passwordLabel, "passwordLabel");
			this.passwordLabel.Name = "passwordLabel";
			// 
			// LoginForm
			// 
			this.AcceptButton = this.okButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.passwordLabel);
			this.Controls.Add(this.passwordTextBox);
			this.Controls.Add(this.userComboBox);
			this.Controls.Add(this.userLabel);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LoginForm";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
