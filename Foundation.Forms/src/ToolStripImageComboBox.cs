/*
 * Combo box for tool strips that paints its own items, so that entries of type ImageComboItem can
 * show an image from ImageList before their text. Other items are drawn as their ToString text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Foundation.Forms
{
	public class ToolStripImageComboBox : ToolStripComboBox {
		private ImageList imageList = null;

		public ImageList ImageList {
			get {
				return imageList;
			}

			set {
				imageList = value;
			}
		}

		public ToolStripImageComboBox() : base() {
			ComboBox.DrawMode = DrawMode.OwnerDrawFixed;
			ComboBox.DrawItem += new DrawItemEventHandler(ComboBox_DrawItem);
		}

		private void ComboBox_DrawItem(object sender, DrawItemEventArgs e) {
			Color textColor;

			if((e.State & DrawItemState.Disabled) == DrawItemState.Disabled) {
				// Disabled items get the Control background and a dark grey text colour instead of
				// the state colours supplied by the event.
				e.Graphics.FillRectangle(new SolidBrush(SystemColors.Control), e.Bounds);
				textColor = SystemColors.ControlDarkDark;
			}
			else {
				e.Graphics.FillRectangle(new SolidBrush(e.BackColor), e.Bounds);
				textColor = e.ForeColor;
			}

			e.DrawFocusRectangle();

			// Index is -1 when there is no item to draw, such as an empty selection, so only the
			// background and focus rectangle are drawn.
			if(e.Index >= 0) {
				string text;
				int x;

				if(Items[e.Index] is ImageComboItem) {
					ImageComboItem item = (ImageComboItem)Items[e.Index];
					text = item.Text;

					if(imageList != null) {
						if(item.ImageIndex != -1)
							ImageList.Draw(e.Graphics, e.Bounds.Left, e.Bounds.Top, item.ImageIndex);

						// The text is shifted by the full image width even when ImageIndex is -1,
						// so texts stay aligned in one column.
						x = e.Bounds.Left + imageList.ImageSize.Width;
					}
					else
						x = e.Bounds.Left;
				}
				else {
					text = Items[e.Index].ToString();
					x = e.Bounds.Left;
				}

				e.Graphics.DrawString(text, e.Font, new SolidBrush(textColor), x, e.Bounds.Top);
			}
		}
	}
}
