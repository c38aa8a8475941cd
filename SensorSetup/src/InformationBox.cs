/*
 * Shows the given text in a modal message box with the resource information title, a single OK
 * button and the information icon.
 */
using System.Windows.Forms;

namespace Sensor.Forms
{
	public static class InformationBox
	{
		public static void Show(string text)
		{
			MessageBox.Show(text, Sensor.Properties.Resources.InfoBoxTitle,
				MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public static void Show(IWin32Window owner, string text)
		{
			MessageBox.Show(owner, text, Sensor.Properties.Resources.InfoBoxTitle,
				MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}
