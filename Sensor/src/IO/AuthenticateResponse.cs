namespace Sensor.IO
{
    using System;
    using System.IO;

    /// <summary>
    /// Response to the Authenticate request.
    /// </summary>
    public class AuthenticateResponse : Response
    {
        /// <summary>
        /// Possible error codes which may results from the Authenticate command.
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
            /// Unknown user level.
            /// </summary>
            UnkownUserLevel = 0x1000,

            /// <summary>
            /// The password is required.
            /// </summary>
            PasswordRequired = 0x1001,

            /// <summary>
            /// Wrong password.
            /// </summary>
            WrongPassword = 0x1002,

            /// <summary>
            /// No valid challenge.
            /// </summary>
            NoValidChallenge = 0x1003,

            /// <summary>
            /// Unsupported hash length.
            /// </summary>
            UnsupportedHashLength = 0x1004,
        }

        /// <summary>
        /// Holds one of the ErrorCodes values as a raw short. Values the enum does not list are
        /// kept as they arrive.
        /// </summary>
        private short errorCode;

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthenticateResponse"/> class.
        /// </summary>
        /// <param name="status">The status of the response.</param>
        public AuthenticateResponse(short status)
            : base(status, AuthenticateRequest.AuthenticateCommand)
        {
            // Starts as Ok so that a response built locally reports success until ReadData or the
            // setter changes it.
            this.errorCode = (short)ErrorCodes.Ok;
        }

        /// <summary>
        /// Gets or sets the error code.
        /// </summary>
        public short ErrorCode
        {
            get
            {
                return this.errorCode;
            }

            set
            {
                this.errorCode = value;
            }
        }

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

            // The payload is a single int16 error code. The 0x1000 range holds command-specific
            // failures, and 1 to 3 are the codes shared by all commands.
            this.ErrorCode = reader.ReadInt16();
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

            // Mirrors ReadData, so a written response can be read back into an equal one.
            writer.Write(this.ErrorCode);
        }
    }
}
