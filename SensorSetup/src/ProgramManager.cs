/*
 * Hosts a program list editor in a dialog and passes the session and command controllers through
 * to it. The close button reports OK, and closing the form detaches both controllers from the
 * editor.
 */
namespace Sensor.Forms
{
	using System;
	using System.Windows.Forms;
	using Sensor.Session;
	
	public partial class ProgramManager : Form
	{
		public ProgramManager() : this(null, null)
		{
		}
		
		public ProgramManager(SessionController sessionController, CommandController commandController)
		{
			InitializeComponent();
			this.programListEditor.SessionController = sessionController;
			this.programListEditor.CommandController = commandController;
		}
		
		public SessionController SessionController
		{
			get { return this.programListEditor.SessionController; }
			set { this.programListEditor.SessionController = value; }
		}
		
		void closeButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}
		
		void ProgramManager_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Detaching on close means the editor no longer holds either controller once the
			// dialog has gone.
			this.programListEditor.SessionController = null;
			this.programListEditor.CommandController = null;
		}
	}
}
