namespace Sensor.Forms
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Shows the program's name and version.
    /// </summary>
    public class AboutForm : Form
    {
        public AboutForm(Form owner)
        {
            Label productLabel = new Label();
            Button closeButton = new Button();

            productLabel.Text = owner.ProductName + "\nVersion " + owner.ProductVersion;
            productLabel.Location = new Point(12, 12);
            productLabel.Size = new Size(260, 40);
            closeButton.Text = "Close";
            closeButton.Location = new Point(197, 60);
            closeButton.DialogResult = DialogResult.Cancel;

            Owner = owner;
            Icon = owner.Icon;
            Text = "About " + owner.ProductName;
            ClientSize = new Size(284, 95);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            CancelButton = closeButton;
            Controls.AddRange(new Control[] { productLabel, closeButton });
        }
    }
}
