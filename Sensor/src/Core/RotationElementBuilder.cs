/*
 * Builder that lets the factory create new RotationElement instances under
 * RotationElement.RotationTypeCode.
 */
using System;
using Sensor.Properties;

namespace Sensor.Core {
    internal class RotationElementBuilder : GeometryElementBuilder {

        public RotationElementBuilder()
            : base(RotationElement.RotationTypeCode, Resources.RotationTypeName) {
        }

        public override GeometryElement BuildElement() {
            return new RotationElement();
        }
    }
}
