/*
 * Passes the registry key and text to Foundation's MessageBoxCheck with the resource information
 * title, an OK button, the information icon and Button1 as default. DialogResult.None and 0 fill
 * its remaining arguments. Neither overload returns the dialog's result.
 */
using Foundation.Forms;
using System.Windows.Forms;

namespace Sensor.Forms
{
	public static class InformationBoxCheck
	{
		public static void  Show(string registryKey, string text)
		{
			MessageBoxCheck.Show(registryKey, text, Sensor.Properties.Resources.InfoBoxTitle,
				MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1,
				DialogResult.None, 0);
		}

		public static void Show(IWin32Window owner, string registryKey, string text)
		{
			MessageBoxCheck.Show(owner, registryKey, text, Sensor.Properties.Resources.InfoBoxTitle,
				MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1,
				DialogResult.None, 0);
		}
	}
}
