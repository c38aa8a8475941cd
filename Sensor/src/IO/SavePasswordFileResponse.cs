/*
 * Response to the save-password-file command: a reply with status NoError is followed by one
 * 16-bit error code, whose known values are listed in ErrorCodes.
 */
using System.IO;

namespace Sensor.IO
{
    public class SavePasswordFileResponse : Response
    {
        /// <summary>
        /// Codes 0 to 3 match the other responses here; 0x1000 is specific to this command.
        /// </summary>
        public enum ErrorCodes : short
        {
            Ok = 0,
            DataError = 1,
            OutOfMemory = 2,
            InsufficientLicence = 3,
            FlashMemoryError = 0x1000
        }

        private short errorCode;

        public SavePasswordFileResponse() : this(0)
        {
        }

        public SavePasswordFileResponse(short status)
            : base(status, SavePasswordFileRequest.SavePasswordFileCommand)
        {
            this.errorCode = (short)ErrorCodes.Ok;
        }

        public short ErrorCode
        {
            get { return errorCode; }
            set { errorCode = value; }
        }

        protected override void ReadData(System.IO.BinaryReader reader)
        {
            // Skipped when the status is not NoError, which leaves ErrorCode at Ok.
            ErrorCode = reader.ReadInt16();
        }
    }
}
