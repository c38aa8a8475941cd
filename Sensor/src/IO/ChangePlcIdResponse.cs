namespace Sensor.IO
{
    using System;
    using System.IO;

    /// <summary>
    /// Response to the change PLC ID request.
    /// </summary>
    public class ChangePlcIdResponse : Response
    {
        /// <summary>
        /// Possible error codes which may results from the change PLC ID command.
        /// </summary>
        public enum ErrorCodes : short
        {
            /// <summary>
            /// Ok.
            /// </summary>
            Ok = 0,

            /// <summary>
            /// Data error.
            /// </summary>
            DataError = 1,

            /// <summary>
            /// Out of memory.
            /// </summary>
            OutOfMemory = 2,

            /// <summary>
            /// Insufficient license.
            /// </summary>
            InsufficientLicence = 3,

            /// <summary>
            /// The requested program does not exist.
            /// </summary>
            ProgramDoesntExist = 0x1000,
            
            /// <summary>
            /// PLC id allready in use.
            /// </summary>
            PlcIDAllreadyInUse = 0x1001,

            /// <summary>
            /// Program list save failed.
            /// </summary>
            ProgramListSaveFailed = 0x1002,
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangePlcIdResponse"/> class.
        /// </summary>
        /// <param name="status">The result status from running the command.</param>
        public ChangePlcIdResponse(short status)
            : base(status, ChangePlcIdRequest.ChangePlcIdCommand)
        {
            // Unlike the other responses, this one exposes the typed enum rather than a raw short.
            this.ErrorCode = ErrorCodes.Ok;
        }

        /// <summary>Gets or sets the error code.</summary>
        public ErrorCodes ErrorCode { get; set; }

        /// <summary>
        /// Reads the data in from a binary reader.
        /// </summary>
        /// <param name="reader">The binary reader.</param>
        protected override void ReadData(BinaryReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // The cast never fails: an unlisted short becomes an unnamed ErrorCodes value, so
            // callers must handle values outside the declared members.
            this.ErrorCode = (ErrorCodes)reader.ReadInt16();
        }

        /// <summary>
        /// Writes the data out to a binary writer.
        /// </summary>
        /// <param name="writer">The binary writer.</param>
        protected override void WriteData(BinaryWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            // Cast back to short to keep the wire field at two bytes, matching ReadData.
            writer.Write((short)this.ErrorCode);
        }
    }
}
