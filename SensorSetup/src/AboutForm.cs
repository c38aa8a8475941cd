/*
 * Fills an About dialog's format-string texts from the owning form's product name and version.
 */
namespace Sensor.Forms
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Shows the program's name and version.
    /// </summary>
    public partial class AboutForm : Form
    {
        public AboutForm(Form owner)
        {
            InitializeComponent();
            // The label's resource text is a format string: {0} takes the name, {1} the version.
            productLabel.Text = String.Format(productLabel.Text, owner.ProductName, owner.ProductVersion);

            Owner = owner;
            Icon = owner.Icon;
            Text = String.Format(Text, owner.ProductName);
        }
    }
}
