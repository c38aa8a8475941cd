/*
 * Reply to command 16 whose only payload is a 16-bit error code, read and written in the same
 * position.
 */
using System;
using System.IO;

namespace Sensor.IO
{
    public class PerformTestResponse : Response
    {
        public static readonly short Success = 0;

        private short errorCode;

        public PerformTestResponse(short status)
            : base(status, PerformTestRequest.PerformTestCommand) {
            // Starting at Success (0) means a new response writes 0 unless ErrorCode is changed.
            this.errorCode = Success;
        }

        public short ErrorCode {
            get => this.errorCode;
            set => this.errorCode = value;
        }

        protected override void ReadData(BinaryReader reader) {
            if (reader == null) {
                throw new ArgumentNullException(nameof(reader));
            }

            // The whole payload is this one short.
            this.ErrorCode = reader.ReadInt16();
        }

        protected override void WriteData(BinaryWriter writer) {
            if (writer == null) {
                throw new ArgumentNullException(nameof(writer));
            }

            writer.Write(this.ErrorCode);
        }
    }
}
