/*
 * Response to the save-IP-settings command: a reply with status NoError is followed by one 16-bit
 * error code, whose known values are listed in ErrorCodes.
 */
using System.IO;

namespace Sensor.IO
{
    public class SaveIPSettingsResponse : Response
    {   
        /// <summary>
        /// Codes 0 to 3 match the other responses here; the values from 0x1000 up are specific to
        /// this command.
        /// </summary>
        public enum ErrorCodes : short
        {
            Ok = 0,
            DataError = 1,
            OutOfMemory = 2,
            InsufficientLicence = 3,
            FlashMemoryError = 0x1000,
            NoEthernet = 0x1001,
            InvalidConfiguration = 0x1002
        }

        private short errorCode;

        public SaveIPSettingsResponse() : this(0)
        {
        }

        public SaveIPSettingsResponse(short status)
            : base(status, SaveIPSettingsRequest.SaveIPSettingsCommand)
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
