/*
 * Reply to the load program command whose only payload is a 16-bit error code, read and written in
 * the same form. ErrorCodes names the values that code can take: general errors from 0 and program
 * errors from 0x1000.
 */
using System;
using System.IO;

namespace Sensor.IO
{
    public class LoadProgramResponse : Response
    {
        public enum ErrorCodes : short
        {
            //          0: No error
            //          1: Data error
            //          2: Out of memory
            //          3: Insufficient license
            Ok = 0x0000,
            DataError,
            OutOfMemory,
            InsufficientLicence,

            //       4096: Program not found
            //       4097: Program data error
            //       4098: Program data version error
            //       4099: Program not supported on platform
            ProgramNotFound = 0x1000,
            ProgramDataError,
            ProgramDataVersion,
            ProgramUnsupported,
            //       4100: To many functions
            ToManyFunctions,

            //       4101: Change not allowed
            ChangeNotAllowed
        }

        private short errorCode;

        public LoadProgramResponse()
            : this(0) {}

        public LoadProgramResponse(short status)
            : base(status, LoadProgramRequest.LoadProgramCommand) {
            // Starts at 0 (Ok), so a new response writes Ok unless ErrorCode is set.
            this.errorCode = 0;
        }

        /// <summary>
        /// The code is a raw short rather than ErrorCodes, so values outside the enum are kept as
        /// they are; cast it to compare against the names.
        /// </summary>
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

            // Writes the same single short that ReadData reads.
            writer.Write(this.ErrorCode);
        }
    }
}
