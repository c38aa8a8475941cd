/*
 * Pairs a packet type with the stream that holds the packet's bytes, and hands out binary readers
 * and writers over that stream.
 */
using System;
using System.IO;

using Foundation.IO;

namespace Sensor.IO
{
	public class Packet
	{
        #region public members
        public PacketType Type { get { return type; } }
        public PacketDataStream DataStream { get { return dataStream; } }

        /// <summary>
        /// A new PacketReader is created on each access, or null is returned when the stream is not
        /// readable.
        /// </summary>
        public BinaryReader Reader
        {
            get
            {
                PacketReader reader = null;
                if (DataStream.CanRead)
                {
                    reader = new PacketReader(DataStream);
                }
                return reader;
            }
        }
        /// <summary>
        /// Likewise, a new PacketWriter is created on each access, or null is returned when the
        /// stream is not writable.
        /// </summary>
        public BinaryWriter Writer
        {
            get
            {
                PacketWriter writer = null;
                if (DataStream.CanWrite)
                {
                    writer = new PacketWriter(DataStream);
                }
                return writer;
            }
        }
        #endregion public members

        #region internal members
        /// <summary>
        /// The constructor is internal, so packets come from PacketIO's open methods; a null stream
        /// is rejected.
        /// </summary>
        internal Packet(PacketType type, PacketDataStream stream)
		{
            if (stream == null) throw new ArgumentNullException("stream");

            this.type = type;
            this.dataStream = stream;
		}

		#endregion internal members

        #region fields

        private PacketType type;
        private PacketDataStream dataStream;

        #endregion fields
	}
}
