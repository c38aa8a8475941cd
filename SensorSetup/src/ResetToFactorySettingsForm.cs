/*
 * Confirms a factory reset. On OK, the command controller is asked to reset; on success it
 * requests RebootOnDisconnect, except when connected to the simulator, and then disconnects
 * through the tool strip. The dialog closes with OK whether or not the reset succeeded.
 */
namespace Sensor.Forms
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	
	public partial class ResetToFactorySettingsForm : Form
	{
		private CommandController commandController;
		private ConnectToolStrip connectToolStrip;

		public ResetToFactorySettingsForm(CommandController commandController, ConnectToolStrip connectToolStrip)
		{
			this.commandController = commandController;
			this.connectToolStrip = connectToolStrip;

			InitializeComponent();

			pictureBox.Image = SystemIcons.Warning.ToBitmap();
		}
		
		void cancelButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		void okButton_Click(object sender, EventArgs e)
		{
			// Without both collaborators, OK only disables itself and the dialog stays open.
			if (commandController==null || connectToolStrip==null)
			{
				okButton.Enabled = false;
				return;
			}

			if (commandController.ResetToFactorySettings())
			{
				if (!connectToolStrip.ConnectedToSimulator)
					commandController.RebootOnDisconnect();

				connectToolStrip.DisconnectNow();
			}
			
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
