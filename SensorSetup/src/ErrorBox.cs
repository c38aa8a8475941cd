/*
 * Shows the given text in a modal message box with the resource error title, a single OK button
 * and the error icon.
 */
using System.Windows.Forms;

namespace Sensor.Forms
{
	public static class ErrorBox
	{
		public static void Show(string text)
		{
			MessageBox.Show(text, Sensor.Properties.Resources.ErrorBoxTitle,
				MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static void Show(IWin32Window owner, string text)
		{
			MessageBox.Show(owner, text, Sensor.Properties.Resources.ErrorBoxTitle,
				MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
