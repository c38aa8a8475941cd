using System;
using System.Drawing;
using System.Windows.Forms;

namespace Foundation.Windows.Forms
{
    /// <summary>
    /// An IPv4 address entry: four fields that take the numbers 0 to 255, joined by dots. A dot
    /// typed in a field moves on to the next one.
    /// </summary>
    public class IPAddressControl : UserControl
    {
        const int dotWidth = 8;
        readonly TextBox[] fields = new TextBox[4];
        readonly Label[] dots = new Label[3];

        /// <summary>
        /// Raised whenever a field changes, also when the address is set or cleared from code.
        /// </summary>
        public event EventHandler IPChanged;

        public IPAddressControl()
        {
            SuspendLayout();
            for (int i = 0; i < fields.Length; i++)
            {
                fields[i] = new TextBox();
                fields[i].MaxLength = 3;
                fields[i].TextAlign = HorizontalAlignment.Center;
                fields[i].KeyPress += new KeyPressEventHandler(field_KeyPress);
                fields[i].TextChanged += new EventHandler(field_TextChanged);
                Controls.Add(fields[i]);
                if (i < dots.Length)
                {
                    dots[i] = new Label();
                    dots[i].Text = ".";
                    dots[i].TextAlign = ContentAlignment.BottomCenter;
                    Controls.Add(dots[i]);
                }
            }
            Size = new Size(130, fields[0].Height);
            ResumeLayout();
        }

        /// <summary>
        /// True when no field is empty.
        /// </summary>
        public bool IsIPAddressValid
        {
            get
            {
                foreach (TextBox field in fields)
                    if (field.Text.Length == 0)
                        return false;
                return true;
            }
        }

        /// <summary>
        /// The four bytes of the address; an empty field gives 0.
        /// </summary>
        public byte[] GetAddressBytes()
        {
            byte[] bytes = new byte[fields.Length];
            for (int i = 0; i < fields.Length; i++)
                byte.TryParse(fields[i].Text, out bytes[i]);
            return bytes;
        }

        public void SetAddressBytes(byte[] bytes)
        {
            for (int i = 0; i < fields.Length; i++)
                fields[i].Text = bytes[i].ToString();
        }

        public void Clear()
        {
            foreach (TextBox field in fields)
                field.Clear();
        }

        void field_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
            {
                int i = Array.IndexOf(fields, sender);
                if (i < fields.Length - 1)
                    fields[i + 1].Focus();
                e.Handled = true;
            }
            else if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        void field_TextChanged(object sender, EventArgs e)
        {
            TextBox field = (TextBox)sender;
            int value;
            // Setting the text raises this handler again, which then reports the change.
            if (int.TryParse(field.Text, out value) && value > 255)
                field.Text = "255";
            else if (IPChanged != null)
                IPChanged(this, EventArgs.Empty);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int width = Math.Max(0, (ClientSize.Width - dots.Length * dotWidth) / fields.Length);
            for (int i = 0; i < fields.Length; i++)
            {
                fields[i].SetBounds(i * (width + dotWidth), 0, width, ClientSize.Height);
                if (i < dots.Length)
                    dots[i].SetBounds(i * (width + dotWidth) + width, 0, dotWidth, ClientSize.Height);
            }
        }
    }
}
