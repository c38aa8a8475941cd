/*
 * Counts how often each palette index occurs in an 8-bit indexed bitmap, optionally limited to a
 * selection rectangle, or wraps a caller-supplied count array. Setting Source or Selection
 * recounts at once. Counting and the Data setter refresh MaximumPossible, the largest single
 * count. Null data stands for an empty histogram, which IsEmpty and Length report as zero entries.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Foundation.Imaging
{
	public class Histogram
	{
		private Bitmap source;
		private int[] data;
		private Rectangle selection;
		private int maximumPossible;
		public Histogram(int[] histogramdata)
		{
			this.data = histogramdata;
			UpdateMaximumPossible();
		}
		
		/// <summary>
		/// Selection is stored before counting because UpdateFromBitmap reads it. The parameterless
		/// constructor passes a null source, which leaves data null.
		/// </summary>
		public Histogram(Bitmap source, Rectangle selection) {
			this.source = source;
			this.selection = selection;
			UpdateFromBitmap();
		}
		
		public Histogram(Bitmap source) : this(source, ImageFrame(source)) {
		}
		
		public Histogram() : this(null, Rectangle.Empty) {
		}

		public virtual Rectangle Selection {
			get {
				return selection;
			}
			set {
				selection = value;
				UpdateFromBitmap();
			}
		}

		public virtual Bitmap Source {
			get {
				return source;
			}
			set {
				source = value;
				UpdateFromBitmap();
			}
		}
	
		public virtual bool IsEmpty {
			get {
				return Data == null || Data.Length==0;				
			}
		}

		public virtual int MaximumPossible {
			get {
				return maximumPossible;
			}
		}

		public virtual int Length {
			get {
				return IsEmpty ? 0 : Data.Length;
			}
		}

		public virtual int[] Data {
			get {
				return data;
			}
			set {
				data = value;
				UpdateMaximumPossible();
			}
		}

		public int this[int index] {
			get {
				// With no data, Length is 0, so every index is rejected here.
				if (index < 0 || !(index<Length)) 
					throw new ArgumentOutOfRangeException("index");
				return IsEmpty ? 0 : Data[index];
			}
		}


		/// <summary>
		/// Updates the histogram data from bitmap.
		/// </summary>
		protected virtual void UpdateFromBitmap()
		{
			if (Source == null) { 
				data = null; 
				return; 
			}

			if (Source.PixelFormat != PixelFormat.Format8bppIndexed) {
				string text = ResourceUtils.GetString(this, "ErrorUnsupportedImageFormat");
				throw new InvalidOperationException(text);
			}

			Rectangle selection = Selection;
			// Clips the selection to the image bounds. For example, on a 100x100 image a selection
			// of (90,90,20,20) counts only the 10x10 corner.
			selection.Intersect(ImageFrame(Source));
			if (selection.IsEmpty) {
				data = null;
				return;
			}
		
			int n = 256;
			if (data == null || data.Length != n) data = new int[n];	
			else Array.Clear(data, 0, n);

			Bitmap bmp = Source;
			BitmapData bmd = bmp.LockBits(selection, ImageLockMode.ReadOnly, PixelFormat.Format8bppIndexed);
			
			IntPtr p = bmd.Scan0;			
			// Each row is copied Width bytes at a time and the pointer is advanced by Stride,
			// because a locked row can be padded beyond its pixel width.
			byte[] bytes = new byte[bmd.Width];
			
			for (int i = 0; i < bmd.Height; i++) {
				Marshal.Copy(p, bytes, 0, bmd.Width);
				foreach (byte b in bytes)
					Data[b]++;
				p = (IntPtr)(p.ToInt64() + bmd.Stride);
			}
			
			bmp.UnlockBits(bmd);
			UpdateMaximumPossible();
		}
		
		protected void UpdateMaximumPossible() 
		{
			maximumPossible = 0;
			if (data == null) return;
			for (int i=0;i<data.Length;i++) 
				if (data[i] > maximumPossible)
					maximumPossible = data[i];
		}
		
		protected static Rectangle ImageFrame(System.Drawing.Image image) 
		{
			if (image == null) return Rectangle.Empty;
			return new Rectangle(0, 0, image.Width, image.Height);
		}
	}
}
