/*
 * Request for command 33 that removes a function. Its payload is the 16-bit FunctionID, written
 * and read in the same form.
 */
using System;
using System.IO;

namespace Sensor.IO
{
    public class RemoveFunctionRequest : Request
    {
        public static readonly short RemoveFunctionCommand = 33;

        private short functionID;

        public RemoveFunctionRequest(DomainID domain)
            : base(domain, RemoveFunctionCommand) {
            // FunctionID starts at NoDomain (-1) until the caller sets it.
            this.functionID = DomainID.NoDomain;
        }

        public short FunctionID {
            get => this.functionID;
            set => this.functionID = value;
        }

        protected override void ReadData(BinaryReader reader) {
            if (reader == null) {
                throw new ArgumentNullException(nameof(reader));
            }

            // The whole payload is this one short.
            this.FunctionID = reader.ReadInt16();
        }

        protected override void WriteData(BinaryWriter writer) {
            if (writer == null) {
                throw new ArgumentNullException(nameof(writer));
            }

            writer.Write(this.FunctionID);
        }
    }
}
