/*
 * Registers the caliper kind by pairing CaliperElement's type code with its resource type name,
 * and hands out a fresh default CaliperElement from BuildElement.
 */
using Sensor.Core;

namespace Sensor.Core
{
    internal class CaliperElementBuilder : GeometryElementBuilder
    {
        public CaliperElementBuilder()
            :
             base(CaliperElement.CaliperTypeCode, Sensor.Properties.Resources.CaliperTypeName)
        { }

        public override GeometryElement BuildElement()
        {
            return new CaliperElement();
        }
    }
}
