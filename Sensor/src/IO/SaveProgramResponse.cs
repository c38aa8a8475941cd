/*
 * Response to the save-program command: the payload is an error code followed by a program ID,
 * both 16-bit, in the same order for reading and for writing.
 */
using System;
using System.IO;

namespace Sensor.IO
{
    public class SaveProgramResponse : Response
    {
        /// <summary>
        /// Codes 0 to 3 match the other responses here; the values from 0x1000 up are specific to
        /// saving programs.
        /// </summary>
        public enum ErrorCodes : short
        {
            Ok = 0,
            DataError = 1,
            OutOfMemory = 2,
            InsufficientLicence = 3,
            InvalidModeRequest = 0x1000,
            ProgramDataError = 0x1001,
            MaximumNumberOfProgramsReached = 0x1002,
            FlashMemoryFull = 0x1003
        }

        private short errorCode;
        private short programID;
        
        public SaveProgramResponse(short status)
            : base(status, SaveProgramRequest.SaveProgramCommand)
        {
            errorCode = (short) ErrorCodes.Ok;
            // Stays DomainID.NoDomain unless a reply with status NoError delivered a payload.
            programID = DomainID.NoDomain;
        }

        public short ErrorCode
        {
            get { return errorCode; }
            set { errorCode = value; }
        }

        public short ProgramID
        {
            get { return programID; }
            set { programID = value; }
        }


        protected override void ReadData(System.IO.BinaryReader reader)
        {
            if (reader == null) { throw new ArgumentNullException("reader"); }

            // The order matters: error code first, program ID second, the same as in WriteData.
            ErrorCode = reader.ReadInt16();
            ProgramID = reader.ReadInt16();
        }
        
        protected override void WriteData(System.IO.BinaryWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException("writer"); }
            
            writer.Write(ErrorCode);
            writer.Write(ProgramID);
        }
    }
}
