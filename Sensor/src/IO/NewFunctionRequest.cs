/*
 * Request for command 32 that creates a function. Its payload is the 16-bit FunctionID, then the
 * 16-bit FunctionTypeID, then FunctionName encoded through StringValue. ReadData and WriteData
 * follow the same field order, so a written request reads back field for field.
 */
using System;
using System.IO;
using Sensor.IO.Properties;

namespace Sensor.IO
{
    public class NewFunctionRequest : Request
    {
        public static readonly short NewFunctionCommand = 32;

        private short functionID;

        private short functionTypeID;

        private string functionName;

        public NewFunctionRequest(DomainID domain)
            : base(domain, NewFunctionCommand) {
            // Both ids start at -1 and the name starts empty until the caller sets them.
            this.functionID = DomainID.NoDomain;
            this.functionTypeID = -1;
            this.functionName = string.Empty;
        }

        public short FunctionID {
            get => this.functionID;
            set => this.functionID = value;
        }

        public short FunctionTypeID {
            get => this.functionTypeID;
            set => this.functionTypeID = value;
        }

        public string FunctionName {
            get => this.functionName;
            set => this.functionName = value;
        }

        protected override void ReadData(BinaryReader reader) {
            if (reader == null) {
                throw new ArgumentNullException(nameof(reader));
            }

            this.FunctionID = reader.ReadInt16();
            this.FunctionTypeID = reader.ReadInt16();

            // The name is read through a StringValue, so it uses the same encoding as the property
            // values.
            var val = new StringValue();

            // StringValue.StaticSize is passed as the size argument, and the explicit string
            // conversion then extracts the text.
            val.ReadData(reader, StringValue.StaticSize);
            this.FunctionName = (string) val;
        }

        protected override void WriteData(BinaryWriter writer) {
            if (writer == null) {
                throw new ArgumentNullException(nameof(writer));
            }

            writer.Write(this.FunctionID);
            writer.Write(this.FunctionTypeID);

            // Wrapping the name in a StringValue keeps its written form in step with the read
            // side.
            var val = new StringValue(this.FunctionName);

            val.WriteData(writer);
        }
    }
}
