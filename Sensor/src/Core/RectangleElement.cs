using Sensor.Properties;

namespace Sensor.Core
{
    /// <summary>
    /// Defines a rectangle geometry element.
    /// </summary>
    /// <remarks>Internally Sensor uses a special 2D coordinate system, the one used in this class is a wrapper around
    /// this system. For more details see the <b>Coordinate System</b> topic in the Sensor User Manual document.
    /// </remarks>
    public class RectangleElement : SimpleGeometryElement
    {
        /// <summary>
        /// Identifies a rectangle geometry element type.
        /// </summary>
        public static readonly short RectangleTypeCode = 0x01;

        /// <summary>
        /// Initializes a new instance of the <see cref="RectangleElement"/> class.
        /// </summary>
        public RectangleElement() : base(RectangleTypeCode)
        {
        }

        /// <summary>
        /// Gets the type name of this element.
        /// </summary>
        /// <value>The type name.</value>
        public override string TypeName
        {
            // The name comes from resources, so it can vary with the culture.
            get { return Resources.RectangleTypeName; }
        }
    }
}
