/*
 * Base class for commands sent to the sensor. WriteThrough emits a header (an optional GUID, then
 * the domain, then the command), then the subclass data, then a trailer. ReadThrough parses domain
 * and command and asks RequestFactory for the matching subclass before reading the rest.
 * ReadResponseThrough reads the reply with the request's SendGUID flag, so a GUID is expected
 * before the reply status exactly when one was sent. Subclasses supply WriteData and, if they can
 * be parsed, ReadData.
 */
using System;
using System.IO;
using Foundation.IO.Ports;

namespace Sensor.IO
{
    /// <summary>
    /// base class for the various Sensor commands
    /// </summary>
    public abstract class Request
    {
        /// <summary>
        /// Initial ResponseTimeout of every request; this class only stores it.
        /// </summary>
        public static readonly int DefaultResponseTimeout = -1;
        int responseTimeout = DefaultResponseTimeout;

        private DomainID domainID;
        private readonly short command;

        /// <summary>
        /// Defaults to Device.BroadcastGUID and is written only while sendGUID is true.
        /// </summary>
        private long guid = Device.BroadcastGUID;
        private bool sendGUID = false;

        /// <summary>
        /// Commands built without a domain target DomainID.Root.
        /// </summary>
        protected Request(short command)
            : this(DomainID.Root, command)
        {
        }
        protected Request(DomainID domainID, short command)
        {
            this.domainID = domainID;
            this.command = command;
        }

        /// <summary>
        /// The actual command code...
        /// </summary>
        public short Command
        {
            get { return command; }
        }

        public static Request Create(DomainID domainID, short command)
        {
            return RequestFactory.CreateRequest(domainID, command);
        }

        /// <summary>
        /// Domain and command are read before any instance exists, because the command selects the
        /// subclass; ReadHeader then covers any extra header fields. A command that is not
        /// registered in RequestFactory makes Create throw from the dictionary lookup.
        /// </summary>
        public static Request ReadThrough(System.IO.BinaryReader reader)
        {
            DomainID d = DomainID.ReadThrough(reader);
            short c = reader.ReadInt16();

            Request r = Create(d, c);
            r.ReadHeader(reader);
            r.ReadData(reader);
            r.ReadTrailer(reader);
            
            return r;
        }

        public long GUID
        {
            get { return guid; }
            set { guid = value; }
        }

        public bool SendGUID
        {
            get { return sendGUID; }
            set { sendGUID = value; }
        }

        public DomainID DomainID
        {
            get { return domainID; }
        }
        internal void SetDomainID(DomainID value)
        {
            if (value == null) { throw new ArgumentNullException("value"); }
            domainID = value;
        }

        public int ResponseTimeout
        {
            get { return responseTimeout; }
            set { responseTimeout = value; }
        }

        public virtual void WriteThrough(System.IO.BinaryWriter writer)
        {
            WriteHeader(writer);
            WriteData(writer);
            WriteTrailer(writer);
        }

        public virtual Response ReadResponseThrough(System.IO.BinaryReader reader)
        {
            // Passing SendGUID means a request that put a GUID before its header expects a GUID
            // before the reply status.
            return Response.ReadThrough(reader, SendGUID);
        }


        protected virtual void ReadHeader(System.IO.BinaryReader reader) { }
        /// <summary>
        /// Subclasses that don't override this make ReadThrough throw NotSupportedException.
        /// </summary>
        protected virtual void ReadData(System.IO.BinaryReader reader)
        {
            throw new NotSupportedException();
        }
        protected virtual void ReadTrailer(System.IO.BinaryReader reader) { }

        protected virtual void WriteHeader(System.IO.BinaryWriter writer)
        {
            // The GUID is an 8-byte long and comes before domain and command.
            if (sendGUID)
            {
                writer.Write(guid);
            }
            domainID.WriteThrough(writer);
            writer.Write(command);
        }
        protected abstract void WriteData(System.IO.BinaryWriter writer);
        protected virtual void WriteTrailer(System.IO.BinaryWriter writer) { }
    }
}
