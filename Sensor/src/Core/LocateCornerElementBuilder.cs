/*
 * Builder that pairs the locate-corner type code with its resource name and returns a new
 * LocateCornerElement on each call.
 */
using Sensor.Properties;

namespace Sensor.Core
{
   public class LocateCornerElementBuilder : GeometryElementBuilder
   {
      public LocateCornerElementBuilder()
         : base(LocateCornerElement.LocateCornerTypeCode, Resources.LocateCornerTypeName)
      { }

      public override GeometryElement BuildElement()
      {
         return new LocateCornerElement();
      }
   }
}
