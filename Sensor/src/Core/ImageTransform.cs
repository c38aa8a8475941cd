using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Sensor.Core
{
    /// <summary>
    /// Some image transformation routines.
    /// </summary>
    public class ImageTransform
    {
        /// <summary>
        /// Upper bound for the output; Process crops the source to this size and never scales it.
        /// </summary>
        Size destinationSize;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageTransform"/> class
        /// with the specified dimensions.
        /// </summary>
        /// <param name="destinationWidth">The width of the destination image.</param>
        /// <param name="destinationHeight">The height of the destination image.</param>
        public ImageTransform(int destinationWidth, int destinationHeight)
        {
            if (destinationWidth <= 0)
                throw new ArgumentOutOfRangeException("destinationWidth");
            if (destinationHeight <= 0)
                throw new ArgumentOutOfRangeException("destinationHeight");
            destinationSize = new Size(destinationWidth, destinationHeight);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageTransform"/> class
        /// with the specified destination size.
        /// </summary>
        /// <param name="destinationSize">The size of the destination image.</param>
        public ImageTransform(Size destinationSize)
            : this(destinationSize.Width, destinationSize.Height)
        {
        }


        /// <summary>
        /// Converts a color <see cref="Bitmap"/> to a <value>8bpp</value> 
        /// grayscale bitmap.
        /// </summary>
        /// <param name="source">The color bitmap to convert.</param>
        /// <returns>A converted bitmap with data that represents grayscales</returns>
        /// <remarks>The resulting gray scales are represented by the arithmetic mean
        /// of the individual colors.</remarks>
        public Bitmap Process(Bitmap source)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            // The output is the overlap of source and destination sizes, e.g. a 640x480 source
            // with 320x240 destination yields 320x240.
            int width = Math.Min(source.Width, destinationSize.Width);
            int height = Math.Min(source.Height, destinationSize.Height);
            Bitmap destination = new Bitmap(width, height,
                        PixelFormat.Format8bppIndexed);
            ColorPalette paletteDestination = destination.Palette;
            // An 8bpp indexed bitmap needs a palette; mapping index n to grey (n,n,n) makes each
            // stored byte its own grey level.
            for (int index = 0; index < 256; index++)
            {
                // grayscales
                paletteDestination.Entries[index] = Color.FromArgb(index, index, index);
            }
            // The palette is a copy, so it must be assigned back for the changes to take effect.
            destination.Palette = paletteDestination;
            Rectangle rectangle = new Rectangle(0, 0, destination.Width, destination.Height);
            BitmapData data = destination.LockBits(rectangle,
                                ImageLockMode.ReadWrite, PixelFormat.Format8bppIndexed);
            // One full stride per row, so the copy also writes the padding bytes at the end of
            // each scan line.
            byte[] grayValues = new byte[data.Stride];
            for (int row = 0; row < data.Height; row++)
            {
                IntPtr scanLine = ScanlineAddress(data, row);
                for (int column = 0; column < data.Width; column++)
                {
                    Color pixelColor = source.GetPixel(column, row);
                    // Plain mean of the channels; the sum is at most 765, so dividing by 3 keeps
                    // the result within a byte.
                    byte graySum = (byte)((pixelColor.R + pixelColor.G + pixelColor.B) / 3);
                    grayValues[column] = graySum;
                }
                // Copies the whole stride, not just the pixel width, so the buffer length must
                // equal Stride.
                Marshal.Copy(grayValues, 0, scanLine, grayValues.Length);
            }
            destination.UnlockBits(data);
            return destination;
        }

        /// <summary>
        /// Determines the start address of the bitmap data for a specified
        /// row of pixels.
        /// </summary>
        /// <remarks>The first byte of the raw image data may correspond
        /// to a bottom scan line instead of a top scan line.</remarks>
        /// <param name="bitmapData">The bitmap data as obtained through
        /// <see cref="Bitmap.LockBits"/>.</param>
        /// <param name="scanLine">The row of scanlines, must be between
        /// <code>0</code> and <see cref="BitmapData.Height"/>.</param>
        /// <returns>The specified scanline memory start address as a pointer.</returns>
        protected virtual IntPtr ScanlineAddress(
                    BitmapData bitmapData, int scanLine)
        {
            // Uses 64-bit arithmetic so the address is not truncated; a negative stride (bottom-up
            // data) still gives the right row.
            long start = bitmapData.Scan0.ToInt64();
            int stride = bitmapData.Stride;
            return new IntPtr(start + (scanLine * stride));
        }

    }
}
