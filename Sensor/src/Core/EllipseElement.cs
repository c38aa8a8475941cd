/*
 * Ellipse kind of geometry element: it passes type code 2 to its base and takes its display name
 * from the resources.
 */
using System;

using Sensor.Geometry.Calculation;
using Sensor.IO;
using Sensor.Properties;

namespace Sensor.Core
{
   public class EllipseElement : SimpleGeometryElement
   {
      public static readonly short EllipseTypeCode = 2;

      public EllipseElement()
         : base(EllipseTypeCode)
      { }

      public override String TypeName
      {
         get { return Resources.EllipseTypeName; }
      }
   }
}
