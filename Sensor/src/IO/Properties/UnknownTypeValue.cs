/*
 * Keeps the payload of a value whose type code the factory does not know, storing it as a
 * ByteArrayValue under that code. Value.ReadThrough creates it after ValueFactory rejects a code,
 * and the constructor refuses codes the factory does know.
 */
using System;
using Foundation;

namespace Sensor.IO.Properties
{
	internal class UnknownTypeValue : ByteArrayValue
	{
		public UnknownTypeValue(byte typeCode) : base(null, typeCode)
		{
            if (ValueFactory.IsTypeAvailable(typeCode))
            {
			    throw new InvalidTypeCodeException(ResourceUtils.GetString(typeof(UnknownTypeValue), "ErrorCanNotCreateUnknownTypeValueForWellKnownType"));
            }
		}

		public override string ToString()
		{
			// {0:X} prints the code in hexadecimal; code 42 gives "Unknown Type = 2A".
			return string.Format("Unknown Type = {0:X}", this.TypeCode);
		}
	}
}
