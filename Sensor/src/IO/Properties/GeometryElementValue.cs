/*
 * Carries a GeometryElement as a property value and leaves its byte layout to the element itself.
 * Size is the element's ByteLength, WriteData calls WriteThrough, and ReadData replaces the held
 * element with whatever GeometryElement.ReadThrough produces. The parameterless constructor, which
 * GeometryElementValueBuilder uses for defaults, starts with an empty RectangleElement.
 */
using System;
using System.IO;
using Sensor.Core;

namespace Sensor.IO.Properties
{

	/// <summary>
	/// Transports a <see cref="GeometryElement"/>. If a
	/// <see cref="Value">Value</see> is not provided, an
	/// empty <see cref="RectangleElement"/> is used by default.
	/// </summary>
	public class GeometryElementValue : Value
	{
		public static readonly byte GeometryElementTypeCode = 9;

		public GeometryElementValue()
			: this(new RectangleElement())
		{}

		public GeometryElementValue(GeometryElement value)
			: base(GeometryElementTypeCode)
		{
			// Null is refused here, so Size, WriteData and ToString can dereference the element
			// without checks.
			if (value == null)
				throw new ArgumentNullException("value");
			
			this.value = value;
		}

		public GeometryElement Value
		{
			get { return value; }
		}

		public override int Size
		{
			get { return value.ByteLength; }
		}

		protected internal override void ReadData(BinaryReader reader, int length)
		{
			// A length below the element's fixed header size is rejected. Any larger length is
			// accepted here, and ReadThrough decides how much to read.
			if (length < GeometryElement.StaticByteLength)
				ThrowInvalidDataSize(length);

			value = GeometryElement.ReadThrough(reader);
		}

		protected internal override void WriteData(BinaryWriter writer)
		{
			value.WriteThrough(writer);
		}

		public override string ToString()
		{
			return value.ToString();
		}

		/// <summary>
		/// Compares the base-class state first, then asks the elements themselves through
		/// IsEqualTo. The base-class checks cover Error (including the both-null and one-null
		/// cases), IsKnownType, Size and TypeCode.
		/// </summary>
		public override bool IsEqualTo(Value other)
		{
			GeometryElementValue element = other as GeometryElementValue;
			if (element == null)
				return false;
			if (Error == null && element.Error != null)
				return false;
			if (Error != null && element.Error == null)
				return false;
			if (Error != null && !Error.Equals(element.Error))
				return false;
			if (!IsKnownType.Equals(element.IsKnownType))
				return false;
			if (!Size.Equals(element.Size))
				return false;
			if (!TypeCode.Equals(element.TypeCode))
				return false;
			if (!Value.IsEqualTo(element.Value))
				return false;
			return true;
		}

		private GeometryElement value;
	}

	/// <summary>
	/// Responsible for producing new <see cref="GeometryElementValue"/> objects.
	/// </summary>
	/// <seealso cref="GeometryElementValue"/>
	public class GeometryElementValueBuilder : ValueBuilder
	{
		public GeometryElementValueBuilder()
			: base(GeometryElementValue.GeometryElementTypeCode)
		{ }

		public override Value BuildDefaultValue()
		{
			return new GeometryElementValue();
		}
	}
}
