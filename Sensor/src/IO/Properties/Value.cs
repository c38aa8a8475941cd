/*
 * Base for all typed property values. On the wire each value is a 1-byte type code, an Int32
 * payload length and the payload. ReadThrough reads this header, gets a default instance of that
 * type from ValueFactory and lets it read the payload. WriteThrough writes TypeCode, Size and then
 * WriteData. Every subclass must therefore keep Size equal to the number of bytes its WriteData
 * emits, or readers will mis-frame the values that follow.
 */
using System;
using System.IO;
using System.Diagnostics;
using Sensor.Core;

namespace Sensor.IO.Properties
{
    public abstract class Value
    {
        private byte typeCode;
        /// <summary>
        /// Holds an exception for callers to record; nothing in Value itself ever sets it.
        /// </summary>
        private Exception error;

        public abstract int Size
        {
            get;
        }

        protected internal abstract void ReadData(BinaryReader reader, int length);
        protected internal abstract void WriteData(BinaryWriter writer);

        /// <summary>
		/// Returns a new Value with the specified byte  indicator for the value type.
        /// </summary>
        /// <param name="typeCode"></param>
		/// <returns></returns>
        public static Value Create(byte typeCode)
        {
            // Depends on ValueFactory.LoadAvailableTypes having run; before that every code is
            // unregistered and this throws InvalidTypeCodeException.
            return ValueFactory.ConstructDefaultValue(typeCode);
        }

        /// <summary>
        /// Error from reading the value from binary.
        /// </summary>
        public Exception Error
        {
            get { return error; }
            set { error = value; }
        }

        /// <summary>
        /// Creates and returns a new <c>Value</c> object reading its data from a stream.
        /// </summary>
        /// <param name="reader">Binary stream reader</param>
        /// <returns>New Value object.</returns>
        public static Value ReadThrough(BinaryReader reader)
        {
            // Read header for binary value
            byte typeCode = reader.ReadByte();
            int length = reader.ReadInt32();

            // Unknown type identifiers need to be supported because the value width tools 
            // was changed to ignore additional values (out of compatibility).
            Value value;
            try
            {
                // An unregistered code makes Create throw InvalidTypeCodeException, which is
                // caught here. The substitute UnknownTypeValue then receives the payload through
                // the same ReadData call as a known type.
                value = Value.Create(typeCode);
            }
            catch (InvalidTypeCodeException)
            {
                PropertyTrace.Source.TraceEvent(TraceEventType.Warning, (int)PropertyTraceCode.UnknownValueTypeCode, "Reading Value with unknown type: {0}, length: {1}", typeCode, length);
                value = new UnknownTypeValue(typeCode);
            }

            // Read rest of binary value.
            value.ReadData(reader, length);

            return value;
        }

        protected Value(byte typeCode)
        {
            this.typeCode = typeCode;
        }

        public virtual byte TypeCode
        {
            get
            {
                return typeCode;
            }
        }

        public bool IsKnownType
        {
            get
            {
                // Reflects the factory roster at the time of the call, not at construction.
                return ValueFactory.IsTypeAvailable(this.TypeCode);
            }
        }

        public virtual void WriteThrough(BinaryWriter writer)
        {
            writer.Write(TypeCode);
            // Size counts the payload only, not the 5-byte header. A StringValue "ab" therefore
            // writes 1 + 4 + 6 = 11 bytes in total.
            writer.Write(Size);

            WriteData(writer);
        }

        protected void ThrowInvalidDataSize(int invalidSize)
        {
            throw new InvalidDataException(Foundation.ResourceUtils.FormatString(this, "ErrorIllegalDataSize", invalidSize));
        }

        public virtual bool IsEqualTo(Value other)
        {
            // The default is false even when other is this same instance; subclasses override it
            // to compare contents.
            return false;
        }
    }
}
