/*
 * Request for command 52 that asks for a stored program. Its payload is the 16-bit ProgramID,
 * which WriteData writes and ReadData reads back in the same form.
 */
using System;
using System.IO;
using Foundation;

namespace Sensor.IO
{
    public class DownloadProgramRequest : Request
    {
        public static readonly short DownloadProgramCommand = 52;

        private short programID;

        public DownloadProgramRequest(DomainID domain)
            : base(domain, DownloadProgramCommand) {
            // ProgramID starts at NoDomain (-1) until the caller sets it.
            this.programID = DomainID.NoDomain;
        }

        public short ProgramID {
            get => this.programID;
            set => this.programID = value;
        }

        protected override void ReadData(BinaryReader reader) {
            if (reader == null) {
                throw new ArgumentNullException(nameof(reader));
            }

            // The whole payload is this one short.
            this.ProgramID = reader.ReadInt16();
        }

        protected override void WriteData(BinaryWriter writer) {
            if (writer == null) {
                throw new ArgumentNullException(nameof(writer));
            }

            writer.Write(this.ProgramID);
        }
    }
}
