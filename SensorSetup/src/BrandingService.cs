using System.Drawing;

namespace Sensor
{
    /// <summary>
    /// The names and pictures under which the program appears: the folder of the user's files,
    /// the registry prefix of the "don't show again" answers, the window icon and the logo shown
    /// while no sensor is connected.
    /// </summary>
    public static class BrandingService
    {
        public static string BrandFolder
        {
            get { return "SensorSetup"; }
        }

        public static string MessageBoxCheckRegistryKeyPrefix
        {
            get { return "SensorSetup_"; }
        }

        public static Icon ApplicationIcon
        {
            get { return null; }
        }

        public static Image LogoImage
        {
            get { return new Bitmap(320, 240); }
        }
    }
}
