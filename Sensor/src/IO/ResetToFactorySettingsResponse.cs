
/*
 * Response to the reset-to-factory-settings command: a reply with status NoError is followed by
 * one 16-bit error code, whose known values are listed in ErrorCodes.
 */
namespace Sensor.IO
{
    public class ResetToFactorySettingsResponse : Response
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

        public ResetToFactorySettingsResponse() : this(0)
        {
        }

        public ResetToFactorySettingsResponse(short status)
            : base(status, ResetToFactorySettingsRequest.ResetToFactorySettingsCommand)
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
            // There is no null check here, unlike most readers in this code; a null reader throws
            // from ReadInt16.
            ErrorCode = reader.ReadInt16();
        }
    }
}
