/*
 * Registers the EmptyElement kind under its type code with an empty name, and creates a new
 * instance on each BuildElement call.
 */
namespace Sensor.Core
{
    public class EmptyElementBuilder : GeometryElementBuilder
    {
        public EmptyElementBuilder()
            : base(EmptyElement.EmptyTypeCode, string.Empty) { }

        public override GeometryElement BuildElement()
        {
            return new EmptyElement();
        }
    }
}
