using Sensor.Properties;

namespace Sensor.Core
{
    /// <summary>
    /// Constructs corresponding instances of <see cref="RectangleElement"/>.
    /// </summary>
    public class RectangleElementBuilder : GeometryElementBuilder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RectangleElementBuilder"/> class.
        /// </summary>
        public RectangleElementBuilder()
            : base(RectangleElement.RectangleTypeCode, Resources.RectangleTypeName)
        {
        }

        /// <summary>
        /// Creates a new geometry element of the type corresponding to this builder.
        /// </summary>
        /// <returns>The appropriate type of <see cref="GeometryElement"/>.</returns>
        /// <remarks>Subsequent calls to this method are expected to produce same results.</remarks>
        public override GeometryElement BuildElement()
        {
            // Each call returns a new instance, so callers do not share state.
            return new RectangleElement();
        }
    }
}
