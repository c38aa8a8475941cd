/*
 * Builder that lets the factory create PolygonElement instances with an empty polygon list under
 * PolygonElement.PolygonTypeCode.
 */
using Sensor.Properties;

namespace Sensor.Core {
        public class PolygonElementBuilder : GeometryElementBuilder {
        public PolygonElementBuilder()
            : base(PolygonElement.PolygonTypeCode, Resources.PolygonTypeName) {
        }

        public override GeometryElement BuildElement() {
            return new PolygonElement();
        }
    }
}
