/*
 * Builder that gives GeometryElementFactory new AngleElement instances under
 * AngleElement.AngleTypeCode.
 */
using System;
using Sensor.Properties;

namespace Sensor.Core {
    internal class AngleElementBuilder : GeometryElementBuilder{

        public AngleElementBuilder()
            : base(AngleElement.AngleTypeCode, Resources.AngleTypeName){
        }

        public override GeometryElement BuildElement(){
            return new AngleElement();
        }
    }
}
