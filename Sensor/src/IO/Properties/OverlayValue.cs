/*
 * Carries a 1-bit-per-pixel overlay bitmap, plus its position and flags, as a property value. The
 * payload is a 24-byte header of six Int32 values (format, flags, X, Y, width, height) followed by
 * pixel data. ReadData decodes either raw packed scanlines or a run-length form into a new Bitmap
 * through LockBits. WriteData always emits the raw packed form. Both directions locate rows
 * through ScanlineAddress, and OverlayValueBuilder supplies a blank 1x1 overlay as the default.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using Foundation;
using Sensor.Core;

namespace Sensor.IO.Properties
{
	/// <summary>
	/// Transports an overlay.
	/// </summary>
	public class OverlayValue : Value
	{
		public static readonly byte OverlayTypeCode = 6;
		public static readonly Size DefaultImageSize = new Size(1, 1);
		public static readonly OverlayFormat DefaultFormat = OverlayFormat.Indexed1BppBinary;

		/// <summary>
		/// Format, Flags, X0, Y0, Width, Height
		/// </summary>
		protected internal static readonly int StaticSize = 6 * sizeof(Int32);

		public OverlayValue()
			: base(OverlayTypeCode)
		{
			flags = 0;
			x = 0;
			y = 0;
			image = new Bitmap(DefaultImageSize.Width, DefaultImageSize.Height,
				PixelFormat.Format1bppIndexed);
		}

		public OverlayValue(Size size)
			: base(OverlayTypeCode)
		{
			flags = 0;
			x = 0;
			y = 0;
			image = new Bitmap(size.Width, size.Height,
				PixelFormat.Format1bppIndexed);
		}

		public int X
		{
			get { return x; }
		}

		public int Y
		{
			get { return y; }
		}

		public int Flags
		{
			get { return flags; }
		}

		public Bitmap Image
		{
			get { return image; }
			set
			{
				// Only Format1bppIndexed bitmaps are accepted, because RawDataSize and the
				// scanline copies assume one bit per pixel.
				if (value == null)
					throw new ArgumentNullException("value");
				if (value.PixelFormat != PixelFormat.Format1bppIndexed)
					throw new ArgumentException(
						ResourceUtils.FormatString(this, "ErrorPixelFormatNotSupported", value.PixelFormat),
						"value");

				image = value;
			}
		}

		internal int RawDataSize
		{
			get
			{
				// Each row packs eight pixels per byte, rounded up. Width 10 and height 3 give 2
				// bytes per row and 6 bytes in all, so Size is 24 + 6 = 30.
				int bytesPerLine = (image.Width + 7) / 8;
				int lines = image.Height;
				return lines * bytesPerLine;
			}
		}

		public override int Size
		{
			get { return StaticSize + RawDataSize; }
		}

		protected internal override void ReadData(BinaryReader reader, int length)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			if (length < StaticSize)
				ThrowInvalidDataSize(length);

			OverlayFormat format = (OverlayFormat)reader.ReadInt32();

			flags = reader.ReadInt32();
			x = reader.ReadInt32();
			y = reader.ReadInt32();
			int width = reader.ReadInt32();
			int height = reader.ReadInt32();

			if (width <= 0 || height <= 0)
				ThrowInvalidDataSize(length);

			if (format == OverlayFormat.Indexed1BppBinary)
			{
				// For raw data each row needs (width + 7) / 8 bytes. The product is computed as a
				// long so a large width times height cannot overflow an int.
				long expectedLength = ((long)width + 7) / 8 * height;
				if (length - StaticSize < expectedLength)
					ThrowInvalidDataSize(length);
			}

			image = new Bitmap(width, height, PixelFormat.Format1bppIndexed);
			Rectangle rect = new Rectangle(0, 0, image.Width, image.Height);
			BitmapData data = image.LockBits(rect, ImageLockMode.ReadWrite,
				image.PixelFormat);

			switch (format)
			{
				case OverlayFormat.Indexed1BppBinary:
					{
						byte[] bytes = new byte[(data.Width + 7) / 8];
						for (int line = 0; line < image.Height; line++)
						{
							int read = 0;
							// Stream.Read may return fewer bytes than asked for, so the loop keeps
							// reading until the row is full. A return of zero or less means the
							// stream ended early.
							while (read < bytes.Length)
							{
								int count = reader.BaseStream.Read(bytes, read, bytes.Length - read);
								if (count <= 0)
									throw new EndOfStreamException();
								read += count;
							}

							Marshal.Copy(bytes, 0, ScanlineAddress(data, line), bytes.Length);
						}
						break;
					}
				// Run-length data alternates runs of clear and set pixels, starting with clear.
				// Each run length is a byte, and a 0xFF byte adds 255 and continues into the next
				// byte. So 0x03 0xFF 0x02 means 3 clear pixels followed by 255 + 2 = 257 set
				// pixels.
				case OverlayFormat.RLC:
					{
						int bytesRemaining = length - StaticSize;
						bool pixelSet = false;
						long currentOffset = 0;
						int bytesRead = 0;
						int stride = data.Stride;
						int height2 = data.Height;
						long totalPixels = (long)width * height2;
						byte[] buffer = new byte[stride * height2];
						while (bytesRead < bytesRemaining)
						{
							byte nextByte = (byte)reader.BaseStream.ReadByte();
							bytesRead++;
							int currentPixelsWithSameValue = nextByte;
							while (nextByte == 0xff && bytesRead < bytesRemaining)
							{
								nextByte = (byte)reader.BaseStream.ReadByte();
								bytesRead++;
								currentPixelsWithSameValue += nextByte;
							}

							// Set runs are checked against width * height before any bit is
							// written; clear runs only advance the offset.
							if (pixelSet)
							{
								// write 'true' pixels
								if (currentOffset + currentPixelsWithSameValue > totalPixels)
									ThrowInvalidDataSize(length);

								for (int i = 0; i < currentPixelsWithSameValue; i++)
								{
									// The running pixel offset maps to a row and a column, and
									// bits fill most significant first. Column 10 lands in byte 1
									// of its row with the mask 0x80 >> 2 = 0x20.
									int line = (int)(currentOffset / width);
									int xrel = (int)(currentOffset % width);
									int eightRange = xrel / 8;
									byte currentBit = (byte)(xrel % 8);
									byte byteIndicator = (byte)(0x80 >> currentBit);

									int offset = eightRange + line * stride;
									buffer[offset] = (byte)(buffer[offset] | byteIndicator);

									currentOffset++;
								}
							}
							else
							{
								// skip 'false' pixels
								currentOffset += currentPixelsWithSameValue;
							}

							pixelSet = !pixelSet;

						}
						// The whole buffer, laid out at stride bytes per row, is copied into the
						// locked bits in one call.
						Marshal.Copy(buffer, 0, data.Scan0, data.Height * data.Stride);
						break;
					}
				// An unknown format is only logged; the bitmap stays blank at the size given in
				// the header.
				default:
					PropertyTrace.Source.TraceEvent(TraceEventType.Error, (int)PropertyTraceId.UnknownSubProperty,
						"Ignoring overlay with unknown format: {0}", format);
					break;
			}

			image.UnlockBits(data);
		}

		protected internal override void WriteData(BinaryWriter writer)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");

			// The format written is always the raw packed form, even when the data was read as
			// run-length.
			writer.Write((int)OverlayFormat.Indexed1BppBinary);
			writer.Write(Flags);
			writer.Write(X);
			writer.Write(Y);
			writer.Write(Image.Width);
			writer.Write(Image.Height);

			Rectangle rect = new Rectangle(0, 0, image.Width, image.Height);
			BitmapData data = image.LockBits(rect, ImageLockMode.ReadWrite,
				image.PixelFormat);
			// Rows are written without stride padding, exactly (width + 7) / 8 bytes each,
			// matching RawDataSize.
			byte[] bytes = new byte[(image.Width + 7) / 8];
			for (int line = 0; line < image.Height; line++)
			{
				Marshal.Copy(ScanlineAddress(data, line), bytes, 0, bytes.Length);
				writer.Write(bytes);
			}
			image.UnlockBits(data);
		}

		protected virtual IntPtr ScanlineAddress(BitmapData bitmapData, int scanLine)
		{
			Int64 scan0 = bitmapData.Scan0.ToInt64();
			int stride = bitmapData.Stride;
			return new IntPtr(scan0 + scanLine * stride);
		}

		public override string ToString()
		{
			return image.ToString();
		}

		#region Private

		#endregion

		#region Fields

		private int x;
		private int y;
		private int flags;
		private Bitmap image;

		#endregion
	}

	/// <summary>
	/// Responsible for producing new <see cref="OverlayValue"/> objects.
	/// </summary>
	/// <seealso cref="OverlayValue"/>
	public class OverlayValueBuilder : ValueBuilder
	{
		public OverlayValueBuilder()
			: base(OverlayValue.OverlayTypeCode)
		{ }

		public override Value BuildDefaultValue()
		{
			return new OverlayValue();
		}
	}
}
