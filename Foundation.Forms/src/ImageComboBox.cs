using System;
using System.Drawing;
using System.Windows.Forms;

namespace Foundation.Forms
{
	/// <summary>
	/// A ComboBox that draws the relevant image if the item added to ImageComboBox is of Type ImageComboItem
	/// else it behaves the same way as the parent class ComboBox
	/// </summary>
	public class ImageComboBox : ComboBox
	{
		/// <summary>
		/// The image list from where we draw the images
		/// </summary>
		private ImageList imageList = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public ImageComboBox()
		{
			// Fixed owner draw is needed for OnDrawItem to be called.
			this.DrawMode = DrawMode.OwnerDrawFixed;
		}

		public ImageList ImageList
		{
			get { return imageList; }
			set { imageList = value; }
		}

		/// <summary>
		/// Draws the Text and the appropriate image in case of ImageComboItem type added to ImageComboBox
		/// else it behaves the same way as the parent class ComboBox
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			// Each item is drawn in full here: the background is filled first, then the focus
			// rectangle, then the icon and the text.
			base.OnDrawItem(e);

			Color color;

			if ((e.State & DrawItemState.Disabled) == DrawItemState.Disabled)
			{
				e.Graphics.FillRectangle(new SolidBrush(SystemColors.Control), e.Bounds);
				color = SystemColors.ControlDarkDark;
			}
			else
			{
				e.Graphics.FillRectangle(new SolidBrush(e.BackColor), e.Bounds);
				color = e.ForeColor;
			}

			e.DrawFocusRectangle();

			if (e.Index >= 0)
			{
				string text;
				int textOffset;

				// Only ImageComboItem entries get an icon; any other item is drawn as its ToString
				// text.
				if (Items[e.Index] is ImageComboItem)
				{
					ImageComboItem item = (ImageComboItem)Items[e.Index];

					text = item.Text;

					if (imageList !=  null)
					{
						// An ImageIndex of -1 draws no icon, but the text is still shifted by one
						// image width so it lines up with items that have icons.
						if (item.ImageIndex != -1)
							ImageList.Draw(e.Graphics, e.Bounds.Left, e.Bounds.Top, item.ImageIndex);

						textOffset = e.Bounds.Left + imageList.ImageSize.Width;
					}
					else
						textOffset = e.Bounds.Left;
				}
				else
				{
					text = Items[e.Index].ToString();
					textOffset = e.Bounds.Left;
				}

				e.Graphics.DrawString(text, e.Font, new SolidBrush(color), textOffset, e.Bounds.Top);
			}
		}
	}
}
