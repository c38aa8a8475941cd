/*
 * Builder that GeometryElementFactory registers under MeasureCircleRingSegmentTypeCode.
 * ConstructElement looks it up by that code and calls BuildElement, which returns a new
 * MeasureCircleRingSegmentElement on each call.
 */
using Sensor.Properties;

namespace Sensor.Core
{
    /// <summary>
    /// Represents a factory for immediately creating <see cref="MeasureCircleRingSegmentElement"/>
    /// instances.
    /// </summary>
    public class MeasureCircleRingSegmentElementBuilder : GeometryElementBuilder
    {

        public MeasureCircleRingSegmentElementBuilder()
            : base(MeasureCircleRingSegmentElement.MeasureCircleRingSegmentTypeCode, Resources.MeasureCircleRingSegmentTypeName)
        {
        }

        public override GeometryElement BuildElement()
        {
            return new MeasureCircleRingSegmentElement();
        }
    }
}
