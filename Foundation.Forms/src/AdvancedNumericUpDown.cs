using System;
using System.Windows.Forms;
using System.Threading;

namespace Foundation.Forms
{
	/// <summary>
	/// Builds on top of the standard NumericUpDown
	/// and adds a waiting time. 
	/// </summary>
	public class AdvancedNumericUpDown:NumericUpDown
	{
		/// <summary>
		/// Milliseconds to pause after each value change.
		/// </summary>
		int waitingTime=10;

		public int WaitingTime {
			get { return waitingTime; }
			set { waitingTime = value; }
		}

		protected override void OnValueChanged(EventArgs e)
		{
			// ValueChanged handlers run before the pause, and the pause blocks the UI thread.
			base.OnValueChanged(e);			
			
			//Wait a bit for long enough, 
			//so that while going to previous/next image
			//large images are not loaded needlessly
			Thread.Sleep(waitingTime);			
		}
	}
}
