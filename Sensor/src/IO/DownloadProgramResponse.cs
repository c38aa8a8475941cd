/*
 * Reply to command 52: a 16-bit error code, then, only when that code is Success, a 32-bit byte
 * count and that many program bytes. ProgramSize is derived from ProgramData, with null counting
 * as zero. WriteData and WriteProgramTo use ProgramSize rather than a stored length.
 */
using System;
using System.IO;
using System.Resources;
using Foundation;
using Sensor.Properties;

namespace Sensor.IO
{
    public class DownloadProgramResponse : Response
    {
        public static readonly short Success = 0;

        private short errorCode;

        private byte[] programData;

        public DownloadProgramResponse(short status)
            : base(status, DownloadProgramRequest.DownloadProgramCommand) {
            this.errorCode = Success;
            this.programData = null;
        }

        public short ErrorCode {
            get => this.errorCode;
            set => this.errorCode = value;
        }

        /// <summary>
        /// Returns 0 when ProgramData is null, so callers can use it without a null check.
        /// </summary>
        public int ProgramSize {
            get {
                if (this.ProgramData != null) {
                    return this.ProgramData.Length;
                }

                return 0;
            }
        }

        public byte[] ProgramData {
            get => this.programData;
            set => this.programData = value;
        }

        protected override void ReadData(BinaryReader reader) {
            if (reader == null) {
                throw new ArgumentNullException(nameof(reader));
            }

            this.ErrorCode = reader.ReadInt16();
            // ProgramData is cleared before the error check, so an error reply or a zero size
            // leaves null rather than an older array.
            this.ProgramData = null;
            if (this.ErrorCode != Success) {
                return;
            }

            var programDataSize = reader.ReadInt32();
            // A negative size stops the read with an InvalidDataException.
            if (programDataSize < 0) {
                throw new InvalidDataException(Resources.ErrorNegativeProgramSize);
            }

            // A size of 0 leaves ProgramData null and consumes no more bytes.
            if (programDataSize == 0) {
                return;
            }

            // BinaryReader.ReadBytes returns fewer bytes if the stream ends early, and ProgramSize
            // then reports the shorter length.
            this.ProgramData = reader.ReadBytes(programDataSize);
        }

        protected override void WriteData(BinaryWriter writer) {
            if (writer == null) {
                throw new ArgumentNullException(nameof(writer));
            }

            writer.Write(this.ErrorCode);
            if (this.ErrorCode != Success) {
                return;
            }

            // Null data is written as a size of 0 with no bytes, which ReadData reads back as
            // null.
            writer.Write(this.ProgramSize);
            if (this.ProgramData != null) {
                writer.Write(this.ProgramData);
            }
        }

        public void WriteProgramTo(Stream location) {
            // Copies only the program bytes, without the size prefix.
            location.Write(this.ProgramData, 0, this.ProgramSize);
        }
    }
}
