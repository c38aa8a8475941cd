using System;
using System.IO;
using System.Linq;
using System.Text;
using Foundation;

using Sensor.Properties;

namespace Sensor.Core
{
    /// <summary>
    /// The class representing a single user entry.
    /// </summary>
    public class UserEntry
    {
        private Int16 userID;
        /// <summary>
        /// The ID of the user.
        /// </summary>
        public Int16 UserID
        {
            get { return userID; }
        }

        private Int16 userLevel;
        /// <summary>
        /// The user access level.
        /// </summary>
        public Int16 UserLevel
        {
            get { return userLevel; }
        }

        private string userName;
        /// <summary>
        /// The name of the user.
        /// </summary>
        public string UserName
        {
            get 
            {
                // An empty name falls back to the display name of the access level.
                if (userName == "")
                {
                    return GetUserLevelName(userLevel);
                }

                return userName; 
            }
        }

        private byte[] salt;
        /// <summary>
        /// The salt used to encrypt the password.
        /// </summary>
        public byte[] Salt
        {
            get { return salt; }
        }

        private bool hasPassword;
        /// <summary>
        /// If the user has a password set.
        /// </summary>
        public bool HasPassword
        {
            get { return hasPassword; }
        }

        private int size;
        /// <summary>
        /// The size of the user entry in the memory stream.
        /// </summary>
        public int Size
        {
            get { return size; }
            set { size = value; }
        }

        /// <summary>
        /// Initializes a new instance of the UserEntry class.
        /// </summary>
        /// <param name="userID">The ID of the user.</param>
        /// <param name="userLevel">The user's access level.</param>
        /// <param name="userName">The name of the user.</param>
        /// <param name="salt">The salt to be used when encrypting the password.</param>
        /// <param name="hasPassword">Whether the user has a password protected account.</param>
        /// <param name="size">The size of this instance of UserEntry in the memory stream</param>
        public UserEntry(Int16 userID, Int16 userLevel, string userName, byte[] salt, bool hasPassword, int size)
        {
            this.userID = userID;
            this.userLevel = userLevel;
            this.userName = userName;
            this.salt = salt;
            this.hasPassword = hasPassword;
            this.size = size;
        }

        /// <summary>
        /// Determines whether the specified object has the same contents as the current object.
        /// </summary>
        public override bool Equals(object obj)
        {
            UserEntry compared = obj as UserEntry;

            if(compared == null)
            {
                return false;
            }

            if(userID != compared.userID) return false;
            if(userLevel != compared.userLevel) return false;
            if(!userName.Equals(compared.userName)) return false;
            // Compares the salt arrays by content.
            if(compared.salt == null || !salt.SequenceEqual(compared.salt)) return false;
            if(hasPassword != compared.hasPassword) return false;
            if(size != compared.size) return false;

            return true;
        }

        /// <summary>
        /// Serves as a hash function for the UserEntry class.
        /// </summary>
        public override int GetHashCode()
        {
            // Uses the default hash code, which does not follow the field comparison in Equals.
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns a string that represents the UserEntry instance.
        /// </summary>
        public override string ToString()
        {
            return UserName;
        }

        /// <summary>
        /// Reads a user entry from the stream.
        /// </summary>
        /// <param name="reader">The stream to read the user entry from.</param>
        /// <returns>The user entry that was read from the stream.</returns>
        public static UserEntry ReadThrough(BinaryReader reader)
        {
            if(reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            Int16 userID = reader.ReadInt16();
            Int16 userLevel = reader.ReadInt16();
            // Lengths are 16-bit byte counts, and the name bytes are decoded as UTF-8.
            Int16 userNameLength = reader.ReadInt16();
            string userName = "";

            if (userNameLength != 0)
            {
                UTF8Encoding enc = new UTF8Encoding();
                // ReadBytes may return fewer bytes at the end of the stream, while Size still
                // counts the declared length.
                userName = enc.GetString(reader.ReadBytes(userNameLength));
            }
            
            Int16 saltLength = reader.ReadInt16();
            byte[] salt;

            if (saltLength == 0)
            {
                salt = new byte[0];
            }
            else
            {
                salt = reader.ReadBytes(saltLength);
            }

            bool hasPassword = BoolConverter.ToBool((short)reader.ReadByte());

            // The 9 fixed bytes are the ID, level, name length and salt length (2 bytes each) plus
            // the one-byte password flag; for example, a 4-byte name and an 8-byte salt give 21.
            return new UserEntry(userID, userLevel, userName, salt, hasPassword, 9 + userNameLength +
                            saltLength);
        }

        /// <summary>
        /// Writes the user entry to the stream in the layout that ReadThrough reads.
        /// </summary>
        /// <param name="writer">The stream to write the user entry to.</param>
        internal void WriteThrough(BinaryWriter writer)
        {
            byte[] name = new UTF8Encoding().GetBytes(userName);

            writer.Write(userID);
            writer.Write(userLevel);
            writer.Write((Int16)name.Length);
            writer.Write(name);
            writer.Write((Int16)salt.Length);
            writer.Write(salt);
            writer.Write((byte)(hasPassword ? 1 : 0));
        }
        
        /// <summary>
        /// User level identifier.
        /// </summary>
        public enum UserLevelType
        {
            NotSupported = 0,
            None = 1,
            ReadOnly = 10,
            ProcessMonitor = 20,
            ProcessEdit = 30,
            Root = 100,
            Rescue = 200
        }

        /// <summary>
        /// Levels without a case, including NotSupported and None, map to the unknown-level name.
        /// </summary>
        public static string GetUserLevelName(int userLevel)
        {
            switch (userLevel)
            {
                case (int)UserLevelType.ReadOnly:
                    return Resources.UserLevelReadOnly;
                case (int)UserLevelType.ProcessMonitor:
                    return Resources.UserLevelProcessMonitor;
                case (int)UserLevelType.ProcessEdit:
                    return Resources.UserLevelProcessEdit;
                case (int)UserLevelType.Root:
                    return Resources.UserLevelRoot;
                case (int)UserLevelType.Rescue:
                    return Resources.UserLevelRescue;
            }

            return Resources.UserLevelUnknown;
        }
    }
}
