/*
 * Reply to command 0xE0 carrying one 16-bit error code, which ReadData reads and stores as a raw
 * short. ErrorCodes names the general values from 0 and RebootUnsupported at 0x1000.
 */
using System.IO;

namespace Sensor.IO
{
    public class RebootOnDisconnectResponse : Response
    {
        public enum ErrorCodes : short
        {
            //    0: No error
            //    1: Data error
            //    2: Out of memory
            //    3: Insufficient license
            Ok = 0x0000,
            DataError,
            OutOfMemory,
            InsufficientLicence,

            //           4096: Command not supported on platform
            RebootUnsupported = 0x1000
        }

        private short errorCode;

        public RebootOnDisconnectResponse()
            : this(0) {}

        public RebootOnDisconnectResponse(short status)
            : base(status, RebootOnDisconnectRequest.RebootOnDisconnectCommand) {
            // Starts at 0 (Ok) until ReadData supplies the device's code.
            this.errorCode = 0;
        }

        /// <summary>
        /// The code stays a raw short, so cast it to ErrorCodes to compare against the names.
        /// </summary>
        public short ErrorCode {
            get => this.errorCode;
            set => this.errorCode = value;
        }

        protected override void ReadData(BinaryReader reader) {
            this.ErrorCode = reader.ReadInt16();
        }
    }
}
