/*
 * Builder for ellipses: it registers the ellipse type code and name, and returns a new
 * EllipseElement on each BuildElement call.
 */
using System.Resources;

using Sensor.Geometry.Calculation;
using Sensor.Properties;

namespace Sensor.Core
{
   public class EllipseElementBuilder : GeometryElementBuilder
   {
      public EllipseElementBuilder()
         : base(EllipseElement.EllipseTypeCode, Resources.EllipseTypeName)
      { }

      public override GeometryElement BuildElement()
      {
         return new EllipseElement();
      }
   }
}
