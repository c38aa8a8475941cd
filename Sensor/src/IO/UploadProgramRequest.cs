/*
 * Request that uploads a program to the device. After the header it carries the program ID, the
 * name as a StringValue, a destination byte and an Int32 size. Exactly that many raw bytes follow,
 * copied in blocks between the wire and ProgramStream. Callers set ProgramSize and ProgramStream
 * together before writing, because the size is both written as a field and used to bound the copy.
 */
using System;
using System.Text;
using System.IO;
using Sensor.IO.Properties;

namespace Sensor.IO
{
    public class UploadProgramRequest : Request
    {
        public enum UploadDestination : byte
        {
            Ram = 0,
            Flash = 1,
            // The names under which the model and the forms choose the destination; the RAM
            // program is the active one.
            Active = Ram,
            ramDestination = Ram,
            flashDestination = Flash
        }

        public static readonly short UploadProgramCommand = 53;

        /// <summary>
        /// 256 KiB (262,144 bytes); for example, a 600,000-byte program moves in blocks of 262,144,
        /// 262,144 and 75,712 bytes.
        /// </summary>
        protected static readonly int TransferBufferSize = 1024 * 256;

        private short programID;
        private string programName;
        private UploadDestination destination;
        private int programSize;
        private Stream programStream;


        public UploadProgramRequest(DomainID domain) : base(domain, UploadProgramCommand)
        {
            programID = DomainID.NoDomain;
            programName = String.Empty;
            // Defaults are the Flash destination, an empty name, zero size and Stream.Null, so an
            // unconfigured request writes no program bytes.
            destination = UploadDestination.Flash;
            programSize = 0;
            programStream = System.IO.Stream.Null;
        }

        public short ProgramID
        {
            get { return programID; }
            set { programID = value; }
        }

        public string ProgramName
        {
            get { return programName; }
            set { programName = value; }
        }

        public UploadDestination Destination
        {
            get { return destination; }
            set { destination = value; }
        }

        public int ProgramSize
        {
            get { return programSize; }
            set {
                // Negative sizes are refused here; ReadData checks separately so that bad input
                // gives InvalidDataException instead of ArgumentException.
                if (value < 0)
                {
                    throw new ArgumentException(Foundation.ResourceUtils.GetString(this, "ErrorNegativeProgramSize"), "value");
                }
                programSize = value;
            }
        }

        public Stream ProgramStream
        {
            get { return programStream; }
            set
            {
                if (value == null) { throw new ArgumentNullException("value"); }
                programStream = value;
            }
        }

        #region FileIO implementation
        protected override void ReadData(System.IO.BinaryReader reader)
        {
            if (reader == null) { throw new ArgumentNullException("reader"); }

            ProgramID = reader.ReadInt16();

            StringValue n = new StringValue();
            // The name is read with StringValue.StaticSize as its size.
            n.ReadData(reader, StringValue.StaticSize);
            ProgramName = (string)n;

            // Cast without a range check, so a byte other than 0 or 1 is kept as a destination
            // with no name.
            Destination = (UploadDestination) reader.ReadByte();

            int size = reader.ReadInt32();
            if (size < 0)
            {
                throw new InvalidDataException(Foundation.ResourceUtils.GetString(this, "ErrorNegativeProgramSize"));
            }
            ProgramSize = size;            
            
            byte[] buffer = new byte[TransferBufferSize];

            int done = 0;
            while (done < ProgramSize) {
                int blockSize = Math.Min(ProgramSize - done, buffer.Length);
                // Reads straight from the base stream, because the program is raw bytes after the
                // fields. A short read just loops again, and a read of zero bytes means the stream
                // ended before ProgramSize bytes arrived.
                int bytesRead = reader.BaseStream.Read(buffer, 0, blockSize);
                if (bytesRead <= 0) { throw new EndOfStreamException(); }
                // Written to ProgramStream, which is Stream.Null unless it was set before ReadData
                // runs.
                ProgramStream.Write(buffer, 0, bytesRead);
                done += bytesRead;
            } 


        }

        protected override void WriteData(System.IO.BinaryWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException("writer"); }
            
            writer.Write(ProgramID);

            (new StringValue(programName)).WriteData(writer);

            writer.Write((byte)Destination);

            writer.Write(ProgramSize);

            byte[] buffer = new byte[TransferBufferSize];

            int done = 0;
            while (done < ProgramSize) {
                int blockSize = Math.Min(ProgramSize - done, buffer.Length);
                // Copies from the stream's current position. If the stream holds fewer than
                // ProgramSize bytes, EndOfStreamException is thrown after part of the data has
                // already gone to the writer.
                int bytesRead = ProgramStream.Read(buffer, 0, blockSize);
                if (bytesRead <= 0) { throw new EndOfStreamException(); }
                writer.BaseStream.Write(buffer, 0, bytesRead);
                done += bytesRead;
            } 

       }
        #endregion
    }
}
