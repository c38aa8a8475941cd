/*
 * Extends PictureBox so the image is painted with a chosen interpolation mode. The setter stores
 * the mode and repaints, and OnPaint applies the mode to the Graphics before the base class draws.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace Foundation.Forms
{
	/// <summary>
	/// PictureBox with additional InterpolationMode Attribute
	/// </summary>
	[Description("PictureBox with additional InterpolationMode Attribute")]
	public class AdvancedPictureBox:PictureBox
	{
		private InterpolationMode interpolationMode = InterpolationMode.Default;
		
		[Category("Behavior")]
		[Description("Gets or sets the interpolation mode associated with this controls Graphics.")]
		public InterpolationMode InterpolationMode {
			get { return interpolationMode; }
			set {
				// Invalid is ignored, so the previous mode stays in effect and no repaint happens.
				if (value !=  InterpolationMode.Invalid) {
					interpolationMode=value;
					Invalidate();
				}
			}
		}

		protected override void OnPaint( PaintEventArgs e ) {            
			e.Graphics.InterpolationMode = interpolationMode;
			base.OnPaint(e);
		}

	}
}
