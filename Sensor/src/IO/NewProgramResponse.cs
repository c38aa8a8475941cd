/*
 * Reply to command 0x30 with a 16-bit error code and the 16-bit id of the new program. ReadData
 * takes the id from the stream only when the code is 0 and otherwise sets it to NoDomain (-1).
 * ErrorCodes names the general codes from 0 and the program codes from 0x1000.
 */
using System;
using System.IO;

namespace Sensor.IO
{
    public class NewProgramResponse : Response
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

            //       4096: Error, maximum number of programs reached
            //       4097: Error, invalid program name
            MaximumNumberOfProgramsReached = 0x1000,
            InvalidName
        }

        private short errorCode;

        private short programID;

        public NewProgramResponse()
            : this(0) {}

        public NewProgramResponse(short status)
            : base(status, NewProgramRequest.NewProgramCommand) {
            // Starts as Ok, and the id starts as NoDomain (-1) until a reply supplies one.
            this.errorCode = 0;
            this.programID = DomainID.NoDomain;
        }

        /// <summary>
        /// The code is a raw short rather than ErrorCodes, so values outside the enum are kept as
        /// they are.
        /// </summary>
        public short ErrorCode {
            get => this.errorCode;
            set => this.errorCode = value;
        }

        public short ProgramID {
            get => this.programID;
            set => this.programID = value;
        }

        protected override void ReadData(BinaryReader reader) {
            if (reader == null) {
                throw new ArgumentNullException(nameof(reader));
            }

            this.ErrorCode = reader.ReadInt16();
            // On an error code, no id is read from the stream; only the 16-bit code is consumed.
            if (this.ErrorCode == 0) {
                this.ProgramID = reader.ReadInt16();
            }
            else {
                // Setting NoDomain here means an error reply never leaves an older id in place.
                this.ProgramID = DomainID.NoDomain;
            }
        }

        protected override void WriteData(BinaryWriter writer) {
            if (writer == null) {
                throw new ArgumentNullException(nameof(writer));
            }

            // Writes the code and then the id, in the order that ReadData expects for a successful
            // reply.
            writer.Write(this.ErrorCode);
            writer.Write(this.ProgramID);
        }
    }
}
