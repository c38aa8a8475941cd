/*
 * Request that removes a program identified by a 16-bit program ID, sent after the common header;
 * reading and writing use the same single Int16, so the request round-trips.
 */
using System;
using System.IO;

namespace Sensor.IO
{
    public class RemoveProgramRequest : Request
    {
        private short programID;
        
        public RemoveProgramRequest(DomainID domain)
            : base(domain, RemoveProgramRequest.RemoveProgramCommand)
        {
            // The ID stays DomainID.NoDomain until the caller sets ProgramID.
            programID = DomainID.NoDomain;
        }

        public short ProgramID
        {
            get { return programID; }
            set { programID = value; }
        }

        /// <summary>
        /// Command code under which RequestFactory registers this request's builder.
        /// </summary>
        public static readonly short RemoveProgramCommand = 50;

        #region FileIO implementation
        protected override void WriteData(System.IO.BinaryWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException("writer"); }
           
            writer.Write(ProgramID);
        }

        protected override void ReadData(System.IO.BinaryReader reader)
        {
            if (reader == null) { throw new ArgumentNullException("reader"); }

            ProgramID = reader.ReadInt16();
        }
        #endregion
    }
}
