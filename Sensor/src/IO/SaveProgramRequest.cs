/*
 * Request to save the program. It carries one flag byte whose only defined bit asks for a copy to
 * be saved, and the byte is read and written exactly as it is.
 */
using System;
using System.IO;

namespace Sensor.IO
{
    public class SaveProgramRequest : Request
    {
        public static readonly short SaveProgramCommand = 51;

        [Flags]
        protected enum SaveParams : byte
        {
            None = 0,
            SaveCopy = 1
        }

        /// <summary>
        /// New requests start with None, so nothing is set until SaveCopy is assigned.
        /// </summary>
        private SaveParams flags;

        public SaveProgramRequest(DomainID domain)
            : base(domain, SaveProgramRequest.SaveProgramCommand)
        {
            flags = SaveParams.None;
        }

        public bool SaveCopy
        {
            get
            {
                // For example, flags 0x01 gives true and 0x00 gives false; other bits do not
                // affect the result.
                return ( flags & SaveParams.SaveCopy ) != 0;
            }
            set
            {
                if( value )
                {
                    flags |= SaveParams.SaveCopy;
                }
                else
                {
                    // Clears only the SaveCopy bit and leaves any other bits as they were.
                    flags &= ~SaveParams.SaveCopy;
                }
            }
        }

        #region FileIO implementation

        protected override void ReadData(System.IO.BinaryReader reader)
        {
            if (reader == null) { throw new ArgumentNullException("reader"); }
             // Cast without validation, so unknown bits are kept and written back unchanged.
             flags = (SaveParams)reader.ReadByte();
        }

        protected override void WriteData(System.IO.BinaryWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException("writer"); }
            
            writer.Write((byte)flags);
        }
        #endregion
    }
}
