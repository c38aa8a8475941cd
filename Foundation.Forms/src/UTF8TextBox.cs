using System;
using System.Text;
using System.Windows.Forms;

namespace Foundation.Forms
{
    /// <summary>
    /// A simple TextBox inheritance which allow you to limit the input length
    /// to a maximum number of bytes and not characters.
    /// </summary>
    public class UTF8TextBox : System.Windows.Forms.TextBox
    {

        private string myText;
        private int utf8MaxLength;

        // The UTF8 maximum length is saved so we outside this class
        // always work with the complete value.
        public UTF8TextBox()
        {
            // The byte limit starts out equal to the base MaxLength.
            this.utf8MaxLength = base.MaxLength;
            this.myText = this.Text;
        }

        // This is the base that we're getting and sets the MaxLength
        // depending on the current length of the String, anytime you
        // changed the value.
        public int UTF8MaxLength
        {
            get
            {
                return this.utf8MaxLength;
            }
            set
            {
                this.utf8MaxLength = value;
                int usedLength = System.Text.Encoding.UTF8.GetByteCount(this.Text);
                // MaxLength counts characters, so it is reduced by the extra bytes of multibyte
                // characters. For example, a limit of 10 with "äb" (3 bytes, 2 characters) gives
                // 9.
                this.MaxLength = this.utf8MaxLength - (usedLength - this.Text.Length);
            }
        }

        // Now that's the juice of this code since we check anytime the maximum
        // UTF8 length has been reached, if so this method reset to previous
        // inputted result otherwise as originally intended if passes it through.
        // Also we take 4 bytes in retention for a character into account for the
        // MaxLength value which is the maximum amount of bytes one can possibly
        // entered at once. Depending on your user, this might needed to be
        // adjusted in this code.
        protected override void OnTextChanged(EventArgs e)
        {
            int usedLength = System.Text.Encoding.UTF8.GetByteCount(this.Text);
            if (usedLength > this.utf8MaxLength)
            {
                // Setting Text raises this method again. The stored text fits, so that call
                // accepts it.
                this.Text = this.myText;
            }
            else
            {
                this.myText = this.Text;
                // Keeps 4 bytes in reserve. For example, a limit of 10 with "äb" gives 10 − 1 − 4
                // = 5.
                this.MaxLength = Math.Max(0, this.utf8MaxLength - (usedLength - this.Text.Length) - 4);
                // Only accepted text reaches TextChanged handlers.
                base.OnTextChanged(e);
            }
        }
    }
}
