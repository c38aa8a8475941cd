/*
 * Response to the teach command: one 16-bit error code, read and written as its only payload, with
 * codes from 0x1000 up for teach-specific failures.
 */
using System;
using System.IO;

namespace Sensor.IO
{
    public class TeachResponse : Response
    {
        /// <summary>
        /// Codes 0 to 3 are shared with the other responses here; values outside this enum can
        /// still arrive, because ErrorCode is a plain short.
        /// </summary>
        public enum ErrorCodes : short
        {
            Ok = 0,
            DataError = 1,
            OutOfMemory = 2,
            InsufficientLicence = 3,
            TeachAreaOutOfImage = 0x1000,
            OutOfPatternMemory = 0x1001,
            PatternSizeTooLarge = 0x1002
        }

        private short errorCode;

        public TeachResponse() : this(0)
        {
        }

        public TeachResponse(short status)
            : base(status, TeachRequest.TeachCommand)
        {
            errorCode = (short) ErrorCodes.Ok;
        }

        public short ErrorCode
        {
            get { return errorCode; }
            set { errorCode = value; }
        }

        #region FileIO members

        protected override void ReadData(System.IO.BinaryReader reader)
        {
            if (reader == null) { throw new ArgumentNullException("reader"); }

            // Skipped when the reply status is not NoError, which leaves ErrorCode at Ok.
            ErrorCode = reader.ReadInt16();
        }

        protected override void WriteData(System.IO.BinaryWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException("writer"); }

            // Writes the same single Int16 that ReadData reads, so the response round-trips.
            writer.Write(ErrorCode);
        }
        #endregion
    }
}
