/*
 * Builder for ellipse ring segments: it pairs that element's type code with its resource name and
 * returns a new element on each BuildElement call.
 */
using System.Resources;

using Sensor.Geometry.Calculation;
using Sensor.Properties;

namespace Sensor.Core
{
   public class EllipseRingSegmentElementBuilder : GeometryElementBuilder
   {
      public EllipseRingSegmentElementBuilder()
         : base(EllipseRingSegmentElement.EllipseRingSegmentTypeCode, Resources.EllipseRingSegmentTypeName)
      { }

      public override GeometryElement BuildElement()
      {
         return new EllipseRingSegmentElement();
      }
   }
}
