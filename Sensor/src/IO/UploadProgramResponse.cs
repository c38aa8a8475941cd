/*
 * Decodes and encodes the reply to an upload-program request: a 16-bit error code and, when that
 * code is Ok, the 16-bit ID assigned to the program.
 */
using System;
using System.IO;

namespace Sensor.IO
{
	public class UploadProgramResponse : Response
	{
		public UploadProgramResponse(Int16 status)
				: base(status, UploadProgramRequest.UploadProgramCommand)
		{
			errorCode = 0;
			programID = DomainID.NoDomain;
		}

		public Int16 ErrorCode
		{
			get { return errorCode; }
			set { errorCode = value; }
		}

		public Int16 ProgramID
		{
			get { return programID; }
			set { programID = value; }
		}

		protected override void ReadData(BinaryReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			ErrorCode = reader.ReadInt16();
			// The program ID follows only a successful code. Any other code sets ProgramID to
			// DomainID.NoDomain without reading further.
			if (ErrorCode == (Int16)ErrorCodes.Ok)
			{
				ProgramID = reader.ReadInt16();
			}
			else
			{
				ProgramID = DomainID.NoDomain;
			}
		}

		protected override void WriteData(BinaryWriter writer)
		{
			if (writer == null)
				throw new ArgumentNullException("writer");

			// Both fields are always written, four bytes in total, whatever the error code.
			writer.Write(ErrorCode);
			writer.Write(ProgramID);
		}

		private Int16 errorCode;
		private Int16 programID;

		public enum ErrorCodes : short
		{
			Ok = 0, // OK
			DataError, // Data corruption
			OutOfMemory, // Not enough room in flash
			InsufficientLicence, // Licence doesn't permit uploading of program
			/// <summary>
			/// The codes after this one count up from 0x1000, so MaximumNumberOfProgramsReached is
			/// 0x1001 and TooManyFunctions is 0x1007.
			/// </summary>
			InvalidModeRequest = 0x1000,
			MaximumNumberOfProgramsReached,
			FlashMemoryFull,
			InvalidName,
			ProgramDataError,
			ProgramDataVersion,
			ProgramUnsupported,
			TooManyFunctions,
		}
	}
}
