namespace Sensor.IO
{
    using System;
    using System.IO;

    /// <summary>
    /// The change password request.
    /// </summary>
    public class ChangePasswordRequest : Request
    {
        /// <summary>
        /// The change password command.
        /// </summary>
        public static readonly short ChangePasswordCommand = 228;

        /// <summary>
        /// Wire order differs from AuthenticateRequest: the auth hash comes before the user id,
        /// then the new hash follows.
        /// </summary>
        private short userID;
        private byte[] authHash;
        private byte[] newHash;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangePasswordRequest"/> class.
        /// </summary>
        /// <param name="domain">The domain to send the request to.</param>
        public ChangePasswordRequest(DomainID domain)
            : base(domain, ChangePasswordCommand)
        {
        }

        /// <summary>
        /// Gets or sets the user ID to set the password for.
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
        /// Gets or sets the new password hash (NULL for null password).
        /// </summary>
        public byte[] NewHash
        {
            get { return this.newHash; }
            set { this.newHash = value; }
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

            // Presence byte for the current-password hash. A zero byte means the user had no
            // password, and no length follows.
            if (reader.ReadByte() == 0)
            {
                this.authHash = null;
            }
            else
            {
                short length = reader.ReadInt16();
                // A negative length makes ReadBytes throw. A short stream gives a shorter array.
                this.authHash = reader.ReadBytes(length);
            }

            // The user id sits between the two optional hashes and must be read in exactly this
            // position.
            this.userID = reader.ReadInt16();
            // Presence byte for the new hash. A zero byte clears the password.
            if (reader.ReadByte() == 0)
            {
                this.newHash = null;
            }
            else
            {
                short length = reader.ReadInt16();
                this.newHash = reader.ReadBytes(length);
            }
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

            // The write order is authHash, userID, then newHash, mirroring ReadData. Swapping any
            // of them breaks parsing on the other side.
            if (this.authHash == null)
            {
                writer.Write((byte)0);
            }
            else
            {
                writer.Write((byte)1);
                // The int16 length prefix wraps for arrays over 32767 bytes.
                writer.Write((short)this.authHash.Length);
                writer.Write(this.authHash);
            }

            writer.Write(this.userID);
            if (this.newHash == null)
            {
                // No new password
                writer.Write((byte)0);
            }
            else
            {
                writer.Write((byte)1);
                writer.Write((short)this.newHash.Length);
                writer.Write(this.newHash);
            }
        }
    }
}
