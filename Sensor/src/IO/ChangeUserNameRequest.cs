namespace Sensor.IO
{
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// The change user name request.
    /// </summary>
    public class ChangeUserNameRequest : Request
    {
        /// <summary>
        /// The change user name command.
        /// </summary>
        public static readonly short ChangeUserNameCommand = 232;

        /// <summary>
        /// Payload order is the optional auth hash, the user id, then the UTF-8 user name with an
        /// int16 byte-count prefix.
        /// </summary>
        private short userID;
        private byte[] authHash;
        private string newUserName;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeUserNameRequest"/> class.
        /// </summary>
        /// <param name="domain">The domain to send the request to.</param>
        public ChangeUserNameRequest(DomainID domain)
            : base(domain, ChangeUserNameCommand)
        {
        }

        /// <summary>
        /// Gets or sets the user ID to set the user name for.
        /// </summary>
        public short UserID
        {
            get { return this.userID; }
            set { this.userID = value; }
        }

        /// <summary>
        /// Gets or sets the authentication hash (NULL if there is no password to start with).
        /// </summary>
        public byte[] AuthHash
        {
            get { return this.authHash; }
            set { this.authHash = value; }
        }

        /// <summary>
        /// Gets or sets the new user name.
        /// </summary>
        public string NewUserName
        {
            get { return this.newUserName; }
            set { this.newUserName = value; }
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

            // A zero presence byte means there is no current password, and no length follows.
            if (this.authHash == null)
            {
                writer.Write((byte)0);
            }
            else
            {
                writer.Write((byte)1);
                writer.Write((short)this.authHash.Length);
                writer.Write(this.authHash);
            }

            writer.Write(this.userID);

            // The length prefix counts encoded bytes, not characters. For example, "Jörg" is 4
            // characters but 5 UTF-8 bytes.
            UTF8Encoding encoding = new UTF8Encoding();
            // GetBytes throws ArgumentNullException when NewUserName is null, so the name must be
            // set, even if only to an empty string, before sending.
            byte[] newUserNameData = encoding.GetBytes(this.newUserName);
            writer.Write((short)newUserNameData.Length);
            // An empty name is sent as a zero length with no body.
            if (newUserNameData.Length > 0)
            {
                writer.Write(newUserNameData);
            }
        }
    }
}
