/*
 * Defines a geometry element kind with type code 11 and an empty TypeName, adding no fields or
 * behaviour beyond GeometryElement.
 */
namespace Sensor.Core
{
	public class EmptyElement : GeometryElement
	{
        public static readonly short EmptyTypeCode = 11;

        public EmptyElement()
            : base(EmptyTypeCode)
        { }

        public override string TypeName
        {
            get
            {
                return string.Empty;
            }
        }

	}//end class EmptyElement

}//end namespace Sensor.Core
