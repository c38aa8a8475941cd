using System.Drawing;

namespace Sensor.Model
{
    /// <summary>
    /// The camera of a sensor as its imaging properties tell it. The values are read when asked for,
    /// because the sensor builds this object before its properties are known.
    /// </summary>
    public class CameraInfo
    {
        private readonly SensorGlobal sensor;

        public CameraInfo(SensorGlobal sensor)
        {
            this.sensor = sensor;
        }

        /// <summary>
        /// The size of the image in pixels.
        /// </summary>
        public Size Size
        {
            get { return new Size(sensor.ImagingSensorWidth, sensor.ImagingSensorHeight); }
        }

        /// <summary>
        /// The name of the camera type; a type that <see cref="CameraType"/> does not name shows as its number.
        /// </summary>
        public string CameraTypeName
        {
            get { return ((CameraType)sensor.Properties["Sensor.Core.ImagingSensor.Type"].ValueAsInt32).ToString(); }
        }

        /// <summary>
        /// The resolution as text, width by height.
        /// </summary>
        public string SizeInfo
        {
            get { return Size.Width + " x " + Size.Height; }
        }
    }
}
