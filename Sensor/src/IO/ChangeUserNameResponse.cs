namespace Sensor.IO
{
    using System;
    using System.IO;

    /// <summary>
    /// Response to the change user name request.
    /// </summary>
    public class ChangeUserNameResponse : Response
    {
        /// <summary>
        /// Possible error codes which may results from the change user name command.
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
            /// The user is unknown.
            /// </summary>
            UnkownUser = 4096,

            /// <summary>
            /// The password is required.
            /// </summary>
            PasswordRequired = 4097,

            /// <summary>
            /// Wrong password.
            /// </summary>
            WrongPassword = 4098,

            /// <summary>
            /// No valid challenge.
            /// </summary>
            NoValidChallenge = 4099,

            /// <summary>
            /// Unsufficient rights.
            /// </summary>
            UnsufficientRights = 4101,

            /// <summary>
            /// Unsupported user length.
            /// </summary>
            UnsupportedNameLength = 4102
        }

        /// <summary>
        /// Raw short for an ErrorCodes value. 4102 reports a name length the sensor does not
        /// accept, and 4100 is not listed for this command.
        /// </summary>
        private short errorCode;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeUserNameResponse"/> class.
        /// </summary>
        /// <param name="status">The status of the response.</param>
        public ChangeUserNameResponse(short status)
            : base(status, ChangeUserNameRequest.ChangeUserNameCommand)
        {
            // Defaults to Ok until a reply is read.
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

            // The reply body is one int16 error code.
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

            // Writes the same single int16 that ReadData consumes.
            writer.Write(this.ErrorCode);
        }
    }
}
