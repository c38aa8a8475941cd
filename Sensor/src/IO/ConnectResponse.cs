namespace Sensor.IO
{
    using System.IO;

    /// <summary>
    /// Response to the connect request.
    /// </summary>
    public class ConnectResponse : Response
    {
        /// <summary>
        /// Possible error codes which may result from the connect command.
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
            /// Insufficient licence.
            /// </summary>
            InsufficientLicence = 3,

            /// <summary>
            /// Invalid protocol version.
            /// </summary>
            InvalidVersion = 0x1000,

            /// <summary>
            /// Allready connected.
            /// </summary>
            AllreadyConnected = 0x1001
        }

        /// <summary>
        /// Holds an ErrorCodes value. 0x1000 means the protocol version was rejected.
        /// </summary>
        private short errorCode;
        /// <summary>
        /// Stays 0 unless a successful reply supplies a version.
        /// </summary>
        private int selectedProtocolVersion;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectResponse"/> class.
        /// </summary>
        public ConnectResponse()
            : this(0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectResponse"/> class.
        /// </summary>
        /// <param name="status">The status of the response.</param>
        public ConnectResponse(short status)
            : base(status, ConnectRequest.ConnectCommand)
        {
            this.errorCode = (short)ErrorCodes.Ok;
            // Zero marks "no version negotiated". It is below MinimumProtocolVersion (0xf), so it
            // can never be a real selection.
            this.selectedProtocolVersion = 0;
        }

        /// <summary>
        /// Gets or sets the selected protocol version.
        /// </summary>
        /// <value>The selected protocol version.</value>
        /// <remarks>Only valid if the <see cref="ErrorCode"/> property is Ok.</remarks>
        public int SelectedProtocolVersion
        {
            get
            {
                return this.selectedProtocolVersion;
            }

            set
            {
                this.selectedProtocolVersion = value;
            }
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
            this.ErrorCode = reader.ReadInt16();
            // The int32 version is only present on success. Reading it after an error would
            // consume bytes that are not part of this reply.
            if (this.ErrorCode == 0)
            {
                this.SelectedProtocolVersion = reader.ReadInt32();
            }
        }
    }
}
