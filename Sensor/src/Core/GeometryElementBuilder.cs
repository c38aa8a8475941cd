/*
 * Abstract builder that holds a type code and display name; each subclass creates one concrete
 * kind of GeometryElement.
 */
using System;
using System.Resources;

using Sensor.Geometry.Calculation;

namespace Sensor.Core
{
   public abstract class GeometryElementBuilder
   {
      short typeCode;
      String typeName;

      protected GeometryElementBuilder(Int16 typeCode, String typeName)
      {
         this.typeCode = typeCode;
         this.typeName = typeName;
      }

      public short TypeCode
      {
         get { return typeCode; }
      }

      public String TypeName
      {
         get { return typeName; }
      }

      public abstract GeometryElement BuildElement();
   }
}
