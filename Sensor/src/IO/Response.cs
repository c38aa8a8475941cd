/*
 * Base class for replies from the sensor. ReadThrough parses an optional GUID, then a status and,
 * unless the status is fatal, a command code. It then lets RequestFactory build the matching
 * subclass and reads that subclass's header, data and trailer only when the status is NoError.
 * WriteThrough emits status and command, followed by the subclass data.
 */
using System;
using System.IO;
using Foundation.IO.Ports;

namespace Sensor.IO
{
    public abstract class Response
    {
        /// <summary>
        /// Status values shared by all commands; IsFatalStatus treats the 0x01xx and 0x02xx values
        /// as fatal.
        /// </summary>
        public enum CommonStatus : short
        {
            NoError = 0x0000,
            UnknownCommand = 0x0001,
            NotAllowed = 0x0002,
            InvalidDomain = 0x0101,
            NotConnected = 0x0102,
            ActionPending = 0x0103,

            InternalError = 0x0201,
        }

        private readonly short command;
        private short status;
        
        protected Response(short status, short command)
        {
            this.command = command;
            this.status = status;
        }

        public short Command
        {
            get { return command; }
        }

        public short Status
        {
            get { return status; }
            set { status = value; }
        }

        public virtual bool IsDataValid
        {
            get
            {
                // Any status other than NoError, fatal or not, marks the data as invalid.
                return status == (short)CommonStatus.NoError;
            }
        }
        protected abstract void ReadData(System.IO.BinaryReader reader);

        public static bool IsFatalStatus(short status)
        {
            // For example, UnknownCommand (0x0001) is not fatal but InvalidDomain (0x0101) is;
            // negative shorts are never fatal.
            return status >= 0x100;
        }

        #region Factory methods
        public long GUID { 
            get { return guid; } 
            set { guid = value; }
        }

        private bool receiveGUID = false;
        public bool ReceiveGUID
        {
            get { return receiveGUID; }
            set { receiveGUID = value; }
        }



        public static Response Create(short status, short command)
        {
            return RequestFactory.CreateResponse(status, command);
        }

        public static Response ReadThrough(System.IO.BinaryReader reader, bool receiveguid)
        {
            long guid = Device.BroadcastGUID;
            if (receiveguid)
            {
                guid = reader.ReadInt64();
            }
            
            short s = reader.ReadInt16();

            // A fatal status ends the frame: no command code is read, and a FatalErrorResponse is
            // returned instead of the command-specific type.
            if (IsFatalStatus(s))
            {
                return new FatalErrorResponse(s);
            }

            short c = reader.ReadInt16();
            
            Response r = Create(s, c);

            // The GUID is copied only when one was read; otherwise the response keeps
            // Device.BroadcastGUID.
            if (receiveguid)
            {
                r.guid = guid;
                r.ReceiveGUID = receiveguid;
            }


            // Non-fatal errors such as NotAllowed (0x0002) still produce the command's response
            // object, but with no payload read, so its fields keep their constructor defaults.
            if (s == (short)CommonStatus.NoError)
            {
                r.ReadHeader(reader);
                r.ReadData(reader);
                r.ReadTrailer(reader);
            }
            return r;
        }
        #endregion


        private long guid = Device.BroadcastGUID;
        #region FileIO members
        protected virtual void ReadHeader(System.IO.BinaryReader reader) { }        
        protected virtual void ReadTrailer(System.IO.BinaryReader reader) { }

        public virtual void WriteThrough(System.IO.BinaryWriter writer)
        {
            WriteHeader(writer);
            
            WriteData(writer);
            
            WriteTrailer(writer);            
        }

        protected virtual void WriteHeader(System.IO.BinaryWriter writer)
        {            
            // The order matches ReadThrough: status first, then command.
            writer.Write(Status);
            writer.Write(Command);
        }
        protected virtual void WriteData(System.IO.BinaryWriter writer)
        {
            throw new NotSupportedException();
        }

        protected virtual void WriteTrailer(System.IO.BinaryWriter writer) { }
        #endregion
    }
}
