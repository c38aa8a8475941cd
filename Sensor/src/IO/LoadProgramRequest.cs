/*
 * Request for the load program command (0x31), whose whole body is one 16-bit program id that
 * WriteData writes and ReadData reads back in the same form.
 */
using System;
using System.IO;

namespace Sensor.IO
{
    /// <summary>
    /// The body is the program id, which defaults to -1.
    /// </summary>
    public class LoadProgramRequest : Request
    {
        public static readonly short LoadProgramCommand = 0x31;

        private short programID;

        /// <summary>
        /// The domain goes only to the base Request. The program id is set separately through
        /// ProgramID before the request is written.
        /// </summary>
        public LoadProgramRequest(DomainID domain)
            : base(domain, LoadProgramCommand) {
            this.programID = DomainID.NoDomain;
        }

        public short ProgramID {
            get => this.programID;
            set => this.programID = value;
        }

        protected override void WriteData(BinaryWriter writer) {
            if (writer == null) {
                throw new ArgumentNullException(nameof(writer));
            }

            writer.Write(this.ProgramID);
        }

        protected override void ReadData(BinaryReader reader) {
            if (reader == null) {
                throw new ArgumentNullException(nameof(reader));
            }

            // No error code comes first, so the id is always read.
            this.ProgramID = reader.ReadInt16();
        }
    }
}
