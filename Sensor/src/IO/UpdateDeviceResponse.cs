/*
 * Response to the device-update command: a reply with status NoError carries one 16-bit error
 * code, and writing emits that same single value.
 */
using System;
using System.IO;

namespace Sensor.IO
{
    public class UpdateDeviceResponse : Response
    {
        /// <summary>
        /// SystemError and UpdateUnsupported add codes for this command on top of the shared codes
        /// 0 to 3.
        /// </summary>
        public enum ErrorCodes : short
        {
            Ok = 0,
            DataError = 1,
            OutOfMemory = 2,
            InsufficientLicence = 3,
            SystemError = 0x1000,
            UpdateUnsupported = 0x1001
        }

        private short errorCode;

        public UpdateDeviceResponse(short status)
            : base(status, UpdateDeviceRequest.UpdateDeviceCommand)
        {
            errorCode = (short) ErrorCodes.Ok;
        }

        public short ErrorCode
        {
            get { return errorCode; }
            set { errorCode = value; }
        }

        protected override void ReadData(System.IO.BinaryReader reader)
        {
            if (reader == null) { throw new ArgumentNullException("reader"); }

            // Left at Ok when the reply status is not NoError, because ReadThrough then skips this
            // method.
            ErrorCode = reader.ReadInt16();
        }

        protected override void WriteData(System.IO.BinaryWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException("writer"); }

            writer.Write(ErrorCode);
        }
    }
}
