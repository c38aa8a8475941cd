/*
 * Stores an 8-bit indexed grey-scale Bitmap with an X/Y origin and flags as a property value. The
 * payload is six Int32 header fields (format, flags, x, y, width, height) followed by pixels.
 * ReadData accepts either raw rows or a JPEG stream, while WriteData always emits raw rows of one
 * byte per pixel with no stride padding. Size is derived from the current bitmap, so it matches
 * what WriteData produces. Each pixel copy is bracketed by LockBits and UnlockBits, and
 * ScanlineAddress computes the start of each row.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Sensor.Core;

namespace Sensor.IO.Properties
{
	/// <summary>
	/// Property Value that holds an Image
	/// </summary>
	public class PictureValue : Value
	{
        /// <summary>
        /// Apply the 8 bpp grey palette to the image.
        /// </summary>
        /// <remarks>When the <c>Bitmap</c> is loaded its palette is set to zeros. This method allows changing  
        /// the palette to contain a grey scale</remarks>
        /// <param name="image">Image to set the palette to.</param>
        public static void ApplyGrayScalePalette(Image image)
        {
            // Image.Palette hands back a copy. The entries are therefore edited on this copy and
            // assigned back at the end; without that assignment the bitmap keeps its old palette.
            ColorPalette palette = image.Palette;
            int nPalette = palette.Entries.Length;

            // Non-indexed images report an empty palette and are left untouched.
            if ( nPalette > 0 )
            {
                for ( int i = 0; i < nPalette; ++i )
                {
                    // Spreads the entries evenly from black to white. With 256 entries, entry 0
                    // becomes 0, entry 128 becomes 128/255*255 = 128 and entry 255 becomes 255.
                    byte x = (byte) ((float) i / (nPalette - 1) * 255f);
                    palette.Entries[i] = Color.FromArgb(255, x, x, x);
                }

                image.Palette = palette;
            }
        }

		/// <summary>
		/// The binary indicator for the picture value type.
		/// </summary>
		public static readonly byte PictureTypeCode = 5;

		/// <summary>
		/// The default size of a new image
		/// </summary>
		public static readonly Size DefaultImageSize = new Size(640,480);

		/// <summary>
		/// The default format of a new image
		/// </summary>
		public static readonly PictureFormat DefaultFormat = PictureFormat.IndexedGray8Bpp;
		/// <summary>
		/// The static size of the data part of the value in bytes
		/// </summary>
		protected internal static readonly int StaticSize = 6*4; // 6 * Size of Int32
		/// <summary>
		/// x, y and flags are filled only by ReadData. The constructor zeroes them and there are no
		/// setters.
		/// </summary>
		private int x;
		private int y;
		private int flags;
		private Bitmap image;

		/// <summary>
		/// Construct a value for an image
		/// </summary>
		/// <param name="image"></param>
		public PictureValue(Bitmap image) :
			base(PictureTypeCode)
		{
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }

			// Only Format8bppIndexed is accepted, which matches the one-byte-per-pixel layout that
			// RawDataSize, ReadData and WriteData rely on.
			if (image.PixelFormat != PixelFormat.Format8bppIndexed)
            {
                throw new ArgumentException(Foundation.ResourceUtils.FormatString(this, "ErrorPixelFormatNotSupported", image.PixelFormat), "image");
            }

			this.image = image;

			this.flags = 0;
			this.x = 0;
			this.y = 0;

            // The caller's bitmap is adopted, not copied, and its palette is overwritten with the
            // grey ramp.
            ApplyGrayScalePalette(this.image);
		}

        #region Accessors

        /// <summary>
        /// X Coordinate of the upper left corner
        /// </summary>
        public int X
		{
			get { return this.x; }
		}

		/// <summary>
		/// Y Coordinate of the upper left corner
		/// </summary>
		public int Y
		{
			get
			{
				return this.y;
			}
		}

		/// <summary>
		/// Additional flags
		/// </summary>
		public int Flags
		{
			get
			{
				return this.flags;
			}
		}

		/// <summary>
		/// Embedded image data
		/// </summary>
		public Bitmap Image
		{
			get
			{
				return this.image;
			}
		}

		/// <summary>
		/// Width*Height with no row padding, because WriteData writes exactly Width bytes per row.
		/// For example, 640x480 gives 307200.
		/// </summary>
		internal int RawDataSize
		{
			get
			{
				// Pixel layout is Indexed8bpp ( one byte per pixel
				return this.image.Width*this.image.Height;
			}
		}
			
		/// <summary>
		/// Calculated size of this property value in bytes.
		/// </summary>
		public override int Size
		{
			get
			{
				// Header plus pixels; the default 640x480 image gives 24 + 307200 = 307224 bytes.
				return StaticSize+this.RawDataSize;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Load the value from a binary stream
		/// </summary>
		/// <param name="reader"></param>
		/// <param name="length"></param>
		protected internal override void ReadData(BinaryReader reader, int length)
		{
			if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

			// length covers the whole payload, and the 24-byte header must be present before any
			// format-specific data is read.
			if (length<StaticSize)
            {
                this.ThrowInvalidDataSize(length);
            }

			PictureFormat format = (PictureFormat)reader.ReadInt32();
			this.flags = reader.ReadInt32();
			this.x = reader.ReadInt32();
			this.y = reader.ReadInt32();
			int width = reader.ReadInt32();
			int height = reader.ReadInt32();

			switch(format)
			{
				case PictureFormat.IndexedGray8Bpp:
					// Computed as long so a large product cannot overflow int before the
					// comparison. For example, 50000x50000 is 2,500,000,000, which exceeds
					// int.MaxValue.
					long expectedPixels = (long)width*height;
					if (width<0 || height<0 || length<StaticSize+expectedPixels)
					{
						this.ThrowInvalidDataSize(length);
					}

					// only replace the image if the provided one differs in size
					if (width != this.image.Width ||
						height != this.image.Height)
					{
						// A new bitmap is created only when the dimensions change. Otherwise the
						// existing bitmap is overwritten in place, so anyone holding the Image
						// reference sees the new pixels.
						this.image = new Bitmap(width, height, PixelFormat.Format8bppIndexed);
						ApplyGrayScalePalette(this.image);
					}

					// write directly into the image data
					Rectangle rect = new Rectangle(0, 0, this.image.Width, this.image.Height);
					// The lock gives direct access to the pixel memory that the loop below writes
					// into row by row.
					BitmapData bitmapData = this.image.LockBits(rect, ImageLockMode.ReadWrite, this.image.PixelFormat);

					byte[] buffer = new byte[this.image.Width];
					for(int i = 0; i<this.image.Height; i++)
					{
						// Stream.Read may return fewer bytes than requested, so the inner loop
						// repeats until a full row of Width bytes is buffered. A zero return means
						// the stream ended in the middle of the image.
						for(int bytesRead = 0; bytesRead < buffer.Length; )
						{
							int n = reader.BaseStream.Read(buffer, bytesRead, buffer.Length - bytesRead);
							if (n == 0)
							{
								// Unlocks before throwing so the bitmap is not left locked by the
								// failed read.
								this.image.UnlockBits(bitmapData);
								throw new EndOfStreamException();
							}
							bytesRead += n;
						}
						// Copies exactly Width bytes to the start of row i, leaving any stride
						// padding bytes as they were.
						Marshal.Copy(buffer, 0, this.ScanlineAddress(bitmapData, i), bitmapData.Width);
					}

					this.image.UnlockBits(bitmapData);
					break;
				case PictureFormat.JpegGray8Bpp:
					// The JPEG payload is everything after the 24-byte header. The header width
					// and height play no part in sizing it.
					int jpegByteLength = length-StaticSize;

					// The stream wraps a fixed array of exactly that length. The byte loop fills
					// it, and Position is reset to 0 before decoding.
					MemoryStream jpegStream = new MemoryStream(new byte[jpegByteLength]);
					for(int i=0; i<jpegByteLength; i++)
					{
						byte nextByte = (byte)reader.BaseStream.ReadByte();
						jpegStream.WriteByte(nextByte);
					}

					jpegStream.Position = 0;
					Image jpegImage = System.Drawing.Image.FromStream(jpegStream);

                    // A decoded 8bpp indexed bitmap is copied into a fresh bitmap by Convert8bpp.
                    // Any other pixel format goes through ImageTransform, sized by the header
                    // width and height.
                    if ((jpegImage as Bitmap).PixelFormat == PixelFormat.Format8bppIndexed)
                    {
                        this.image = this.Convert8bpp(jpegImage as Bitmap);
                    }
                    else
                    {
                        // Try and convert the image
                        ImageTransform t = new ImageTransform(new Size(width, height));
                        this.image = t.Process(jpegImage as Bitmap);
                    }

				    jpegStream.Close();
					break;
				default:
					// For an unknown format only the error is traced. The image stays as it was,
					// although flags, x and y were already updated from the header.
					PropertyTrace.Source.TraceEvent(TraceEventType.Error, (int)PropertyTraceCode.UnknownPictureFormat, 
                        "Ignoring image with unknown format: {0}", format); 
					break;
			}
		}

        /// <summary>
        /// Builds an independent 8bpp copy of source that carries the source palette. Both bitmaps
        /// are locked for the copy and unlocked before returning.
        /// </summary>
        private Bitmap Convert8bpp(Bitmap source)
        {
            // manually convert the image

            Bitmap destination = new Bitmap(source.Width, source.Height, PixelFormat.Format8bppIndexed);
            destination.Palette = source.Palette;

            Rectangle rect = new Rectangle(0, 0, source.Width, source.Height);
            BitmapData bitmapDataSource = source.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format8bppIndexed);
            BitmapData bitmapDataDestination = destination.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format8bppIndexed);

            // The buffer is one destination stride long. Each source row puts Width bytes at its
            // start, and the whole stride is then written to the destination row.
            byte[] buffer = new byte[bitmapDataDestination.Stride];
            for (int i = 0; i < bitmapDataSource.Height; i++)
            {
                IntPtr src = this.ScanlineAddress(bitmapDataSource, i);
                IntPtr dst = this.ScanlineAddress(bitmapDataDestination, i);

                Marshal.Copy(src, buffer, 0, source.Width);
                Marshal.Copy(buffer, 0, dst, buffer.Length);
            }

            source.UnlockBits(bitmapDataSource);
            destination.UnlockBits(bitmapDataDestination);
            return destination;
        }

        /// <summary>
		/// Write the value to a binary stream
		/// </summary>
		/// <param name="writer"></param>
		protected internal override void WriteData(BinaryWriter writer)
		{
			if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

			// Always tags the output as IndexedGray8Bpp, so a value that was read from JPEG is
			// written back as raw rows.
			writer.Write((int)PictureFormat.IndexedGray8Bpp);
            writer.Write(this.Flags);
            writer.Write(this.X);
            writer.Write(this.Y);
            writer.Write(this.Image.Width);
            writer.Write(this.Image.Height);

			Rectangle rect = new Rectangle(0, 0, this.image.Width, this.image.Height);
			BitmapData bitmapData = this.image.LockBits(rect, ImageLockMode.ReadWrite, this.image.PixelFormat);

			// The buffer holds Width bytes, not Stride bytes, so each row written matches what
			// RawDataSize and ReadData expect.
			byte[] buffer = new byte[this.image.Width];
			for(int i = 0; i<this.image.Height; i++)
			{
				Marshal.Copy(this.ScanlineAddress(bitmapData, i), buffer, 0, buffer.Length);
				writer.Write(buffer);
			}

			this.image.UnlockBits(bitmapData);
		}

		#endregion

		/// <summary>
		/// Address of a single line within the image data stream
		/// </summary>
		/// <param name="bitmapData"></param>
		/// <param name="scanLine"></param>
		/// <returns></returns>
		protected virtual IntPtr ScanlineAddress(BitmapData bitmapData, int scanLine)
		{
			// Row start = Scan0 + row * Stride, computed in 64 bits; with a stride of 640, row 2
			// starts at Scan0 + 1280. A negative stride from a bottom-up bitmap still gives the
			// right address.
			long baseAddress = bitmapData.Scan0.ToInt64();
			int stride = bitmapData.Stride;
			return new IntPtr(baseAddress + (scanLine*stride));
		}

		/// <summary>
		/// Text representation of the value
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return image.ToString();
		}
	}

	/// <summary>
	/// Builds a PictureValue
	/// </summary>

	public class PictureValueBuilder : ValueBuilder
	{
		/// <summary>
		/// Constructs a builder
		/// </summary>
		public PictureValueBuilder() : base(PictureValue.PictureTypeCode)
		{}

		/// <summary>
		/// Builds the default value of a PictureValue
		/// </summary>
		/// <returns></returns>

		public override Value BuildDefaultValue()
		{
			// The new 640x480 bitmap passes the constructor's pixel format check and receives the
			// grey palette there.
			return new PictureValue(new Bitmap(PictureValue.DefaultImageSize.Width, PictureValue.DefaultImageSize.Height, PixelFormat.Format8bppIndexed));
		}
	}
}
