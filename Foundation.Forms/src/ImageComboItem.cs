namespace Foundation.Forms
{
    /// <summary>
    /// An entry of an <see cref="ImageComboBox"/>: a text with the index of its icon in the box's image list.
    /// </summary>
    public class ImageComboItem
    {
        private string text;
        private int imageIndex;
        private object tag;

        public ImageComboItem(string text, int imageIndex)
        {
            this.text = text;
            this.imageIndex = imageIndex;
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public int ImageIndex
        {
            get { return imageIndex; }
        }

        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        public override string ToString()
        {
            return text;
        }
    }
}
