namespace Sensor.Core
{
    /// <summary>
    /// Picture media format.
    /// </summary>
    public enum PictureFormat : int
    {
        /// <summary>
        /// 8bit/pixel indexed grayscale PNG.
        /// </summary>
        IndexedGray8Bpp = 1,

        /// <summary>
        /// Baseline JFIF stream.
        /// </summary>
        JpegGray8Bpp = 2,

        // The names under which the forms know the two formats.
        BMP = IndexedGray8Bpp,
        Bitmap = IndexedGray8Bpp,
        JPG = JpegGray8Bpp,
        JPEG = JpegGray8Bpp,
    };
}
