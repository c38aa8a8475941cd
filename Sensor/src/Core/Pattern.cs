using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Sensor.Properties;

namespace Sensor.Core
{
    /// <summary>
    /// A pattern is a serializable visual description of an image area. This
    /// class is very helpful as a visualization so as to correlate with sensed images.
    /// </summary>
    /// <remarks>This class provides some comfortable helper methods that are not
    /// strictly related to the Sensor API. </remarks>
    public class Pattern
    {

        public Pattern()
        {
        }

        /// <summary>
        /// Converts a 1 bpp indexed image into a valid 8 bpp indexed image. This is mainly helpful
        /// when used between different machines or platforms.
        /// </summary>
        /// <param name="sourceBitmap">The source image to be converted. This must have <code>PixelFormat</code>
        /// <code>Format1bppIndexed</code>.</param>
        /// <returns>The source image, converted to a 8 bpp image.</returns>
        public static Bitmap Convert1to8(Bitmap sourceBitmap)
        {
            // Unsuitable input returns null instead of throwing, so callers must check the result.
            if (sourceBitmap == null)
                return null;
            if (sourceBitmap.PixelFormat != PixelFormat.Format1bppIndexed)
                return null;
            if (sourceBitmap.Width == 0 || sourceBitmap.Height == 0)
                return null;

            // Same size as the source; each bit becomes one byte of 0 or 255.
            Bitmap destinationBitmap = new Bitmap(sourceBitmap.Width, sourceBitmap.Height, PixelFormat.Format8bppIndexed);
            BitmapData sourceBitmapData = sourceBitmap.LockBits(
                                                    new Rectangle(0, 0, sourceBitmap.Width, sourceBitmap.Height),
                                                    ImageLockMode.ReadOnly, sourceBitmap.PixelFormat);
            int sourceStride = sourceBitmapData.Stride;
            int sourceHeight = sourceBitmapData.Height;
            int sourceWidth = sourceBitmapData.Width;
            // Stride already includes row padding, so the whole locked buffer is copied in one
            // block.
            int sourceLength = sourceStride * sourceHeight;

            byte[] sourceBuffer = new byte[sourceLength];

            Marshal.Copy(sourceBitmapData.Scan0, sourceBuffer, 0, sourceLength);
            sourceBitmap.UnlockBits(sourceBitmapData);

            // now copy the Scan0 buffer into destinationBitmap

            BitmapData destinationData = destinationBitmap.LockBits(
                                                        new Rectangle(0, 0, destinationBitmap.Width, destinationBitmap.Height),
                                                        ImageLockMode.WriteOnly, destinationBitmap.PixelFormat);
            int stride = destinationData.Stride;
            int height = destinationData.Height;
            int width = destinationData.Width;
            int length = stride * height;

            byte[] destinationValues = new byte[length];
            // Loads the existing destination bytes so the padding keeps its values when written
            // back.
            Marshal.Copy(destinationData.Scan0, destinationValues, 0, length);

            int sourceIndex = 0;
            int destinationIndex = 0;

            for (int y = 0; y < sourceHeight; ++y)
                // for each row
            {
                // Partial last bytes are unpacked too, but only up to the row width.
                for (int x = 0; x < (sourceWidth + 7) / 8; ++x)
                    // for each byte (not pixel) in the row
                {
                    byte bits = sourceBuffer[sourceIndex++];

                    // Bit 7 is the leftmost pixel in a 1bpp row, so bits are walked from high to
                    // low.
                    for (int bit = 7; bit >= 0 && x * 8 + 7 - bit < sourceWidth; --bit)
                        // for each 1-bpp bit in the byte
                    {
                        // TestBit() is a utility function
                        if (TestBit(bits, bit))
                            destinationValues[destinationIndex++] = 255;
                        else
                            destinationValues[destinationIndex++] = 0;
                    }
                }
                // adding extraneous pixel data for 32-bit stride aligment
                // and making sure we start data of each row at right place in array:
                sourceIndex += sourceStride - (sourceWidth + 7) / 8;
                // Skips padding so each row starts at the next stride, e.g. width 30 with stride
                // 32 skips 2 bytes.
                destinationIndex += stride - width;
            }

            // The 8bpp default palette is not replaced here, so 0 and 255 are only palette
            // indices.
            Marshal.Copy(destinationValues, 0, destinationData.Scan0, destinationData.Height * destinationData.Stride);
            destinationBitmap.UnlockBits(destinationData);

            return destinationBitmap;
        }

        /// <summary>
        /// True when the bit at position pos (0 = least significant) is set in data.
        /// </summary>
        public static bool TestBit(byte data, int pos)
        {
            byte mask = data;
            int motif = 1 << pos;
            return (mask & motif) > 0;
        }

        /// <summary>
        /// Creates an image out of the specified line segments.
        /// </summary>
        /// <param name="list">The list of line segments.</param>
        /// <returns>A new image.</returns>
        public static Image CreateImage(IList<LineSegment> list)
        {
            // Throws on a null list; an empty list yields no image.
            if (list.Count == 0)
                return null;

            // prepare the color palette
            // first all color values
            int[] ibPalette = new int[256];
            for (int gray = 0; gray < 256; ++gray)
            {
                ibPalette[gray] = Color.FromArgb(gray, gray, gray).ToArgb();
            }

            // then find the total dimensions
            int minX = Int32.MaxValue;
            int maxX = Int32.MinValue;
            int minY = Int32.MaxValue;
            int maxY = Int32.MinValue;
            foreach (LineSegment ch in list)
            {
                int segMinX = ch.X;
                // One past the last pixel, so maxX - minX is the exact width.
                int segMaxX = ch.X + ch.Pixels.Length;
                int segY = ch.Y;
                if (segY < minY)
                    minY = segY;
                if (segY > maxY)
                    maxY = segY;
                if (segMinX < minX)
                    minX = segMinX;
                if (segMaxX > maxX)
                    maxX = segMaxX;
            }
            // now adjust to image size
            int width = maxX - minX;
            // Y values are inclusive, hence the + 1; e.g. rows 3 to 7 give height 5.
            int height = maxY - minY + 1;

            // don't create images for less than 0 pixels of course
            // this is a simple escape for invalid calculations.
            if ((width < 1) || (height < 1))
                return null;

            Bitmap image = null;
            BitmapData dataDestination = null;
            // now dump the image
            try
            {
                PixelFormat format32Bit = PixelFormat.Format32bppArgb;
                image = new Bitmap(width, height, format32Bit);
                // Stores the top-left source coordinate so callers can place the image back in the
                // original frame.
                image.Tag = new Point(minX, minY);
                // first fill the background using the transparent color
                Graphics graph = Graphics.FromImage(image);
                graph.Clear(Color.Transparent);
                graph.Dispose();
                // then start adding the stored data
                dataDestination = image.LockBits(
                                                    new Rectangle(0, 0, width, height),
                                                    ImageLockMode.WriteOnly, format32Bit);
                // expressed in number of data elements not in bytes (for pixel format 32-bit)
                int stride = dataDestination.Stride;
                // Stride is in bytes; dividing by 4 gives Int32 pixels per buffer since each pixel
                // is 4 bytes.
                int strdLength = height * stride / 4;
                int[] dataDestArray = new int[strdLength];

                Marshal.Copy(dataDestination.Scan0, dataDestArray, 0, strdLength);
                foreach (LineSegment ch in list)
                {
                    // Row offset from the top-left corner plus column offset; pixels are written
                    // left to right.
                    int index = (ch.Y - minY) * stride / 4;
                    index += ch.X - minX;
                    foreach (byte elem in ch.Pixels)
                    {
                        // Each byte is a grey level used as a palette index, stored as opaque grey
                        // ARGB.
                        dataDestArray[index++] = ibPalette[elem];
                    }
                }
                Marshal.Copy(dataDestArray, 0, dataDestination.Scan0, strdLength);
                image.UnlockBits(dataDestination);
            }
            catch
            {
                // On failure the bits are released if locked, and the partly filled image is still
                // returned.
                if (image != null)
                    if (dataDestination != null)
                        image.UnlockBits(dataDestination);
            }
            return image;
        }

    }
}
