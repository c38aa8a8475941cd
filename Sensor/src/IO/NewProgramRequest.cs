/*
 * Request for command 0x30 that creates a program. Its only payload is ProgramName encoded through
 * StringValue, which WriteData writes and ReadData reads back.
 */
using System;
using System.IO;
using Sensor.IO.Properties;

namespace Sensor.IO
{
    public class NewProgramRequest : Request
    {
        public static readonly short NewProgramCommand = 0x30;

        private string programName;

        public NewProgramRequest(DomainID domain)
            : base(domain, NewProgramCommand) {
            // The name starts empty until the caller sets it.
            this.programName = string.Empty;
        }

        public string ProgramName {
            get => this.programName;
            set => this.programName = value;
        }

        protected override void ReadData(BinaryReader reader) {
            if (reader == null) {
                throw new ArgumentNullException(nameof(reader));
            }

            var val = new StringValue();

            // StringValue.StaticSize is passed as the size argument, and the explicit string
            // conversion then extracts the name.
            val.ReadData(reader, StringValue.StaticSize);
            this.ProgramName = (string) val;
        }

        protected override void WriteData(BinaryWriter writer) {
            if (writer == null) {
                throw new ArgumentNullException(nameof(writer));
            }

            // Wrapping the name in a StringValue keeps its written form in step with the read
            // side.
            var val = new StringValue(this.ProgramName);

            val.WriteData(writer);
        }
    }
}
