/*
 * Shows a dialog with a progress bar and a cancel button and no control box. Both controls are
 * exposed read-only so callers can update progress and attach their own Click handlers. The
 * internal handler is wired first, so pressing cancel closes the form alongside any caller
 * handler.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Foundation.Forms
{
	/// <summary>
	/// Form containing a progress bar and a cancel button.
	/// The Cancel event must be connected like this:
	/// <example><code>
	/// cancelableProgressBarForm.ButtonCancel.Click += new EventHandler(cancelableProgressBarForm_Click);
	/// </code></example>
	/// </summary>
	public class CancelableProgressBarForm : Form
	{
		ProgressBar progressBar;
		Button cancelButton;

		private System.ComponentModel.IContainer components = null;		
		
		public CancelableProgressBarForm()
		{			
			InitializeComponent();
		}
		
		[EditorBrowsable(EditorBrowsableState.Always)] 
		[Category("Appearance")] 
		[Browsable(true)] 
		public ProgressBar ProgressBar {
			get {
				return progressBar;
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Always)] 
		[Category("Appearance")] 
		[Browsable(true)] 
		public Button ButtonCancel {
			get {
				return cancelButton;
			}
		}

		
		void cancelButton_Click(object sender, EventArgs e)		
		{
			Close();
		}

		
		protected override void Dispose( bool disposing )
		{
			if( disposing ) {
				// Nothing in this code assigns components, so the check keeps this branch from
				// running on null.
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Sizes, positions and texts for the form and both controls are loaded from the form's
		/// resources by ApplyResources rather than set here.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CancelableProgressBarForm));
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// progressBar
			// 
			this.progressBar.AccessibleDescription = null;
			this.progressBar.AccessibleName = null;
			resources.ApplyResources(this.progressBar, "progressBar");
			this.progressBar.BackgroundImage = null;
			this.progressBar.Font = null;
			this.progressBar.Name = "progressBar";
			// 
			// cancelButton
			// 
			this.cancelButton.AccessibleDescription = null;
			this.cancelButton.AccessibleName = null;
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.BackgroundImage = null;
			this.cancelButton.Font = null;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// CancelableProgressBarForm
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.ControlBox = false;
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.progressBar);
			this.Font = null;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = null;
			this.MinimizeBox = false;
			this.Name = "CancelableProgressBarForm";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}
	}
}
