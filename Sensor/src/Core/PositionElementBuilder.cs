/*
 * Builder that lets the factory create new PositionElement instances under
 * PositionElement.PositionTypeCode.
 */
using System;
using Sensor.Properties;

namespace Sensor.Core {
    internal class PositionElementBuilder : GeometryElementBuilder{

        public PositionElementBuilder()
            : base(PositionElement.PositionTypeCode, Resources.PositionTypeName){
        }

        public override GeometryElement BuildElement(){
            return new PositionElement();
        }
    }
}
