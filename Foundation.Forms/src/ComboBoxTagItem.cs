namespace Foundation.Forms
{
    /// <summary>
    /// An entry of a ComboBox: the text it shows, with a tag object and an index number that the
    /// owner reads back from the selected entry.
    /// </summary>
    public class ComboBoxTagItem
    {
        private string text;
        private object tag;
        private int index;

        public ComboBoxTagItem(string text, object tag)
            : this(text, tag, 0)
        {
        }

        public ComboBoxTagItem(string text, object tag, int index)
        {
            this.text = text;
            this.tag = tag;
            this.index = index;
        }

        public string Text
        {
            get { return text; }
        }

        public object Tag
        {
            get { return tag; }
        }

        public int Index
        {
            get { return index; }
        }

        public override string ToString()
        {
            return text;
        }
    }
}
